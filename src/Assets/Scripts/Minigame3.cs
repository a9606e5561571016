using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Upgrade minigame that walks a linked list of sword tiers with a fixed budget. The score is the
/// pts of the final tier, or 0 if the sword broke.
/// </summary>
public class Minigame3 : MonoBehaviour
{
    private LinkedList<Equipment> equipList = new LinkedList<Equipment>();
    /// <summary>
    /// itemCount, itemCost, the toggles and both count-text arrays share one index: 0 normal sheet,
    /// 1 ultimate sheet, 2 low potion, 3 high potion, 4 infinite belief. The costs match the prices
    /// written in the shop texts.
    /// </summary>
    public int[] itemCount = new int[5];
    public readonly int[] itemCost = {50000, 150000, 50000, 70000, 300000};
    
    private bool broken;
    private int myMoney;
    private LinkedListNode<Equipment> current;
    private LinkedListNode<Equipment> next;
    public Text currentEquipment, upgradeCost, currentPts;
    public Text upgradeInstruction1, upgradeInstruction2, upgradeInstruction3, upgradeInstruction4, nextEquipment, nextPts, money, resultText, serverStatusText;
    public Button upgradeButton, finishButton, shopButton, homeButton;

    public GameObject myPanel; 
    public Text finalSwordName, finalPoint;
    public Button HomeButton;

    public GameObject shopPanel;
    public Text shopMoney;
    public Button quitShopButton;

    public Toggle normalMagicSheet, ultimateMagicSheet, lowPotion, highPotion, infiniteBelief;
    public Text itemName, itemInformation, itemCostText;
    public Button purchaseButton;
    public Text itemCountText;
    public int shopPhase;
    public Text shopInfoText;
    public Text nmCount, umCount, lpCount, hpCount, ibCount; //상점 내 아이템의 보유 개수
    public Text[] itemCountTextArray;

    public Text mainWindownmCount, mainWindowumCount, mainWindowlpCount, mainWindowhpCount, mainWindowibCount; //중앙 창의 아이템 보유 개수
    public Text[] mainWindowItemCountTextArray;

    public Toggle mainWindownm, mainWindowum, mainWindowlp, mainWindowhp, mainWindowib; //메인 화면 내에서 사용할 아이템을 선택
    public Button useItemButton;
    /// <summary>
    /// The item chosen by the last main-window toggle event. It stays -1 until one fires.
    /// </summary>
    private int useItemPhase; //아이템 시작 phase
    /// <summary>
    /// Set by UseItem, then read and reset to -1 by the very next tryUpgrade, whatever the outcome.
    /// </summary>
    private int usedItemPhase = -1; //UseItem으로 쓴 아이템: 다음 강화 한 번에만 적용
    public GameObject background;
    public Sprite[] swordImages;
    public Image currentSwordImage;
    public Image nextSwordImage;
    public GameObject nextPanel;
    public int finalPlayerId;

    public void Start()
    {
        myMoney = 1600000;
        equipList.Clear();

        // In every row except the last, the four trailing numbers sum to 100. tryUpgrade relies on
        // that sum. A downgrade moves to Previous, which is null at the first node, so the first
        // tier must never be able to downgrade.
        equipList.AddLast(new Equipment("나무 검", 1, 10000, 100, 0, 0, 0));
        equipList.AddLast(new Equipment("나무 검", 2, 20000, 90, 10, 0, 0));
        equipList.AddLast(new Equipment("나무 검", 3, 20000, 80, 20, 0, 0));
        
        equipList.AddLast(new Equipment("돌 검", 4, 30000, 70, 30, 0, 0));
        equipList.AddLast(new Equipment("돌 검", 5, 30000, 60, 40, 0, 0));
        equipList.AddLast(new Equipment("돌 검", 6, 50000, 50, 0, 50, 0));

        equipList.AddLast(new Equipment("철 검", 8, 80000, 50, 0, 50, 0));
        equipList.AddLast(new Equipment("철 검", 10, 80000, 45, 0, 55, 0));
        equipList.AddLast(new Equipment("철 검", 12, 100000, 35, 0, 55, 10));

        equipList.AddLast(new Equipment("다이아몬드 검", 15, 150000, 30, 0, 45, 25));
        equipList.AddLast(new Equipment("다이아몬드 검", 17, 150000, 25, 0, 40, 35));
        equipList.AddLast(new Equipment("다이아몬드 검", 20, 200000, 15, 0, 40, 45));

        equipList.AddLast(new Equipment("네더라이트 검", 25, 300000, 10, 0, 30, 60));
        equipList.AddLast(new Equipment("네더라이트 검", 30, 400000, 10, 0, 20, 70));
        // This row is the only top-tier marker. tryUpgrade detects it by upgradeCost > 500000 and
        // UpdateUI by pts == 40, so both values must stay unique to it.
        equipList.AddLast(new Equipment("네더라이트 검", 40, int.MaxValue, 0, 0, 0, 0)); //최고 단계만 가능하도록

        current = equipList.First;
        // next is kept as current.Next at all times. It is null only when current is the last
        // tier.
        next = current.Next; //바로 그 다음 장비에 해당

        broken = false;
        myPanel.SetActive(false);
        upgradeButton.enabled = true;
        resultText.text = "";
        currentSwordImage.sprite = swordImages[0];
        nextSwordImage.sprite = swordImages[0];
        UpdateUI();
        
        //아이템 초기화
        for(int i = 0; i < itemCount.Length; i++)
        {
            itemCount[i] = 0;
        }
        // The arrays are built here in item-index order so Purchase and UseItem can update texts
        // by index.
        itemCountTextArray = new Text[] {nmCount, umCount, lpCount, hpCount, ibCount};
        mainWindowItemCountTextArray = new Text[] {mainWindownmCount, mainWindowumCount, mainWindowlpCount, mainWindowhpCount, mainWindowibCount};
        
        //useItemButton을 비활성화
        useItemButton.enabled = false;
        useItemPhase = -1;
    }

    public void tryUpgrade()
    {
        
        // Every other tier costs at most 400000, so only the last tier stops here. This also means
        // the top tier can never be left.
        if(current.Value.upgradeCost > 500000) //최대 단계임
        {
            resultText.text = "최종 단계이므로 업그레이드할 수 없습니다";
            return;
        }

        if(myMoney < current.Value.upgradeCost) 
        {
            resultText.text = "돈이 부족합니다!";
            return;
        }

        // The cost is paid before the roll, so it is spent on every outcome, including a break.
        myMoney -= current.Value.upgradeCost; 

        
        // x is uniform over 1–100, because the int max is exclusive.
        int x = Random.Range(1, 101);
        
        //아이템 사용의 조건 및 방식
        int[] arr = CalculateItemedPercentage(current.Value, usedItemPhase);
        // An armed item applies to this one attempt only, whether it succeeds or not.
        usedItemPhase = -1;

        // These are cumulative thresholds. With arr = {35, 55, 10, 0}: success on 1–35, keep on
        // 36–90, downgrade on 91–100, and no break.
        int upgradeRate = arr[0];
        int maintainRate = arr[0] + arr[1];
        int downgradeRate = arr[0] + arr[1] + arr[2];
        // 100 only works because every array from CalculateItemedPercentage sums to at most 100,
        // and to exactly 100 when the base rates do.
        int breakRate = 100;

        if (1 <= x && x <= upgradeRate) //강화 성공
        { 
            resultText.text = "강화 성공!";
            
            //강화 과정
            current = next; //다음 장비로 이동
            next = next.Next; //그 다음 장비 계산 (나중 장비를 계산해서 저장)
        }
        else if (upgradeRate < x && x <= maintainRate) //강화 실패(유지)
        {
            resultText.text = "강화 실패";
        }
        else if(maintainRate < x && x <= downgradeRate) //강화 실패(하락)
        {
            resultText.text = "강화 실패; 단계 하락"; //강화 비용은 이미 소모한 상태
            // next takes the old current first, so the two stay adjacent after current steps back.
            next = current;
            current = current.Previous; //이전 장비로 이동
        }
        else if(downgradeRate < x && x <= breakRate) //강화 실패(파괴)
        {
            Debug.Log("Upgrade fail; your equipment break");
            // A break leaves current unchanged. Only the broken flag turns the result into 0.
            OperateEquipmentBreak();
        }

        // Names must match the Start list exactly. An unmatched name leaves the sprite as it was.
        switch(current.Value.name)
        {
            case "나무 검":
                currentSwordImage.sprite = swordImages[0];
                break;

            case "돌 검":
                currentSwordImage.sprite = swordImages[1];
                break;
            
            case "철 검":
                currentSwordImage.sprite = swordImages[2];
                break;

            case "다이아몬드 검":
                currentSwordImage.sprite = swordImages[3];
                break;

            case "네더라이트 검":
                currentSwordImage.sprite = swordImages[4];
                break;
        }

        // At the top tier next is null, the null-conditional yields null, no case matches, and the
        // next image keeps its sprite.
        switch(next?.Value.name)
        {
            case "나무 검":
                nextSwordImage.sprite = swordImages[0];
                break;

            case "돌 검":
                nextSwordImage.sprite = swordImages[1];
                break;
            
            case "철 검":
                nextSwordImage.sprite = swordImages[2];
                break;

            case "다이아몬드 검":
                nextSwordImage.sprite = swordImages[3];
                break;

            case "네더라이트 검":
                nextSwordImage.sprite = swordImages[4];
                break;
        }

        //강화 주문서를 활용했을 때(Hint: 동기화 toggle들을 한꺼번에 껐다가 다시 키면 됨)
        mainWindownm.enabled = true;
        mainWindowum.enabled = true;
        mainWindowlp.enabled = true;
        mainWindowhp.enabled = true;
        mainWindowib.enabled = true;
        //useItemButton 조건부 활성화
        if(itemCount[0] > 0 && mainWindownm.isOn)
        {
            useItemButton.enabled = true;
        }
        if(itemCount[1] > 0 && mainWindowum.isOn)
        {
            useItemButton.enabled = true;
        }
        if(itemCount[2] > 0 && mainWindowlp.isOn)
        {
            useItemButton.enabled = true;
        }
        if(itemCount[3] > 0 && mainWindowhp.isOn)
        {
            useItemButton.enabled = true;
        }
        if(itemCount[4] > 0 && mainWindowib.isOn)
        {
            useItemButton.enabled = true;
        }
        UpdateUI(); 
    }

    private void UpdateUI()
    {
        currentEquipment.text = current.Value.name;
        upgradeCost.text = $"강화 비용: {current.Value.upgradeCost}";
        currentPts.text = $"{current.Value.pts} pts";
        
        upgradeInstruction1.text = $"강화 성공 확률: {current.Value.upgradeRate}%";
        upgradeInstruction2.text = $"강화 실패(유지) 확률: {current.Value.maintainRate}%";
        upgradeInstruction3.text = $"강화 실패(하락) 확률: {current.Value.downgradeRate}%";
        upgradeInstruction4.text = $"강화 실패(파괴) 확률: {current.Value.breakRate}%";

        // The top tier has next == null, so next must not be read there.
        if(current.Value.pts != 40){
        nextEquipment.text = next.Value.name;
        nextPts.text = $"{next.Value.pts} pts";} //최대 단계가 아니라면
        else
        {
            // The top tier cannot be left, so the panel is never shown again in this scene.
            nextPanel.SetActive(false);
        }

        money.text = $"남은 돈: {myMoney}";
    }

    private void OperateEquipmentBreak() //무기 파괴에 대한 단독 함수 실행
    {
        resultText.text = "검이 파괴되었습니다! '무기 결정'버튼을 눌러주세요"; //파괴라는 뜻이지, 단계가 변한다는 의미는 아님.
        // broken stays true for the rest of the scene.
        broken = true;
        upgradeButton.enabled = false; //파괴되었다는 뜻으로 강화 버튼을 비활성화
    }

    public void ShowResultWindow() //결과 보기 버튼
    {

        //1. 결과 창 띄우기
        myPanel.SetActive(true);
        background.SetActive(true);

        //2. 결과 창에 결과 전달
        if(broken)
        {
            finalSwordName.text = "장비 파괴됨";
            finalPoint.text = "0";
            GameManager.Instance.currentPlayer.gameThreeScore = 0;
        }
        else
        {
            finalSwordName.text = current.Value.name;
            finalPoint.text = $"{current.Value.pts} pts";
            GameManager.Instance.currentPlayer.gameThreeScore = current.Value.pts;
        }
    }

    public void GoHome() //홈으로 가기 버튼
    {
        if(GameManager.Instance.practiceMode) //연습 모드라면
        {
            serverStatusText.text = "연습 모드이므로 데이터를 저장하지 않습니다";
            homeButton.gameObject.SetActive(true);
        }
        else
        {
            // Only a real run sets the flag that blocks another play on this PC.
            PlayerPrefs.SetInt("gamedone", 1);
            serverStatusText.text = "데이터를 저장했습니다";
            homeButton.gameObject.SetActive(true);
        }
    }



    public void FinallyGoHome() //홈으로 버튼
    {
        SceneManager.LoadScene("Main");
    }

    //상점
    public void OpenShop() //상점 열기 버튼
    {
        //1. 상점 패널 띄우기
        shopPanel.SetActive(true);
        background.SetActive(true);
        // If the toggle is already on, setting isOn raises no change event, so the info is filled
        // in by a direct call.
        normalMagicSheet.isOn = true;
        ShowNormalMagicSheetInfo();

        //2. 상점 패널이 처음 켜질 때 내 잔액 확인
        shopMoney.text = "남은 돈: " + myMoney.ToString();
        shopInfoText.text = "";

        //3. 상점 패널에 아이템 보유 개수 기재
        for(int i = 0; i < itemCountTextArray.Length; i++)
        {
            itemCountTextArray[i].text = $"{itemCount[i]}";
        }
        
        
    }
    
    public void QuitShop() //상점 닫기 버튼
    {
        shopPanel.SetActive(false);
        background.SetActive(false);
    }

    //템 종류에 맞는 정보 보여주기
    public void ShowNormalMagicSheetInfo()
    {
        // The isOn guard makes a call for a toggle that is turning off do nothing, so only the
        // selected item sets shopPhase.
        if(normalMagicSheet.isOn)
        {
            itemName.text = "평범한 주문서";
            itemInformation.text = "강화 성공 확률 15% 증가";
            itemCostText.text = "가격: 50000";
            itemCountText.text = $"현재 보유 개수: {itemCount[0]}";

            shopPhase = 0;
        }
    }

    public void ShowUltimateMagicSheetInfo()
    {
        if(ultimateMagicSheet.isOn)
        {
            itemName.text = "궁극의 주문서";
            itemInformation.text = "강화 성공 확률 45% 증가";
            itemCostText.text = "가격: 150000";
            itemCountText.text = $"현재 보유 개수: {itemCount[1]}";

            shopPhase = 1;
        }
    }

    public void ShowLowPotionInfo()
    {
        if(lowPotion.isOn)
        {
            itemName.text = "하급 보존의 물약";
            itemInformation.text = "무기 단계 하락 대신 유지, 파괴 대신 하락";
            itemCostText.text = "가격: 50000";
            itemCountText.text = $"현재 보유 개수: {itemCount[2]}";

            shopPhase = 2;
        }
    }

    public void ShowHighPotionInfo()
    {
        if(highPotion.isOn)
        {
            itemName.text = "상급 보존의 물약";
            itemInformation.text = "무기 단계 하락 또는 파괴 대신 유지";
            itemCostText.text = "가격: 70000";
            itemCountText.text = $"현재 보유 개수: {itemCount[3]}";

            shopPhase = 3;
        }
    }

    public void ShowInfiniteBeliefInfo()
    {
        if(infiniteBelief.isOn)
        {
            itemName.text = "무한한 신뢰";
            itemInformation.text = "무조건 강화 성공";
            itemCostText.text = "가격: 300000";
            itemCountText.text = $"현재 보유 개수: {itemCount[4]}";

            shopPhase = 4;
        }
    }

    //구매 버튼에 대한 함수
    //구매 버튼을 누름 ==> 잔액 부족 --> 텍스트 기재, 잔액 충분 --> 잔액 계산, 아이템 개수 추가 ==> 추후 toggle의 정보에 해당 아이템 갯수 동기화 및 텍스트 동기화
    //총 5종류의 아이템에 대한 switch문 발동
    public void Purchase()
    {
        // shopPhase keeps its last value between openings. OpenShop always resets it to 0 by
        // selecting the first item.
        if(myMoney < itemCost[shopPhase])
        {
            shopInfoText.text = "돈이 부족합니다!";
            return;
        }

        else
        {
            myMoney -= itemCost[shopPhase];
            itemCount[shopPhase]++;

            //상점의 개수 동기화
            itemCountText.text = $"현재 보유 개수: {itemCount[shopPhase]}";

            //상점 배열의 개수 동기화
            itemCountTextArray[shopPhase].text = $"{itemCount[shopPhase]}";
            //중앙 배열의 개수 동기화
            mainWindowItemCountTextArray[shopPhase].text = $"{itemCount[shopPhase]}";

            //상점의 돈 관련 동기화
            shopMoney.text = $"남은 돈: {myMoney}";
            
            //중앙의 돈 동기화
            money.text = $"남은 돈: {myMoney}";

            shopInfoText.text = "구매 완료!";
        }

        //구매 과정 성공을 기준으로, 현재 강화 가능 여부를 물어봄
        if(shopPhase == 0 && mainWindownm.isOn)
        {
            useItemButton.enabled = true;
        }

        if(shopPhase == 1 && mainWindowum.isOn)
        {
            useItemButton.enabled = true;
        }

        if(shopPhase == 2 && mainWindowlp.isOn)
        {
            useItemButton.enabled = true;
        }
        
        if(shopPhase == 3 && mainWindowhp.isOn)
        {
            useItemButton.enabled = true;
        }

        if(shopPhase == 4 && mainWindowib.isOn)
        {
            useItemButton.enabled = true;
        }
    }

    //toggle 전체에 대한 함수
    //toggle은 메인 화면 내 아이템 toggle과 아이템 상점 toggle로 총 10개임
    //toggle과 상관없이 toggle을 누르면 상관없이 use or 사용버튼을 끄고 조건에 맞으면 킨다
    //또한 toggle의 에러값인 userItemPhase == -1이며, 복수의 MainWindowToggle이 움직일 때 1종류만 선택하도록 에러를 처리
    public void SelectAnyToggle(int toggleIndex)
    {
        // useItemPhase takes the passed index even when that toggle is turning off. The button is
        // then enabled only if that toggle is on and has stock.
        bool flag = false;
        switch (toggleIndex)
        {
            case 0:
                useItemPhase = 0;
                if(mainWindownm.isOn && itemCount[0] != 0)
                {
                    flag = true;
                }
                else
                {
                    flag = false;
                }
                break;

            case 1:
                useItemPhase = 1;
                if(mainWindowum.isOn && itemCount[1] != 0)
                {
                    flag = true;
                }
                else
                {
                    flag = false;
                }
                break;

            case 2:
                useItemPhase = 2;
                if (mainWindowlp.isOn && itemCount[2] != 0)
                    {
                        flag = true;
                    }
                    else
                    {
                        flag = false;
                    }
                break;

            case 3:
                useItemPhase = 3;
                if (mainWindowhp.isOn && itemCount[3] != 0)
                    {
                        flag = true;
                    }
                    else
                    {
                        flag = false;
                    }
                break;

            case 4:
                useItemPhase = 4;
                if (mainWindowib.isOn && itemCount[4] != 0)
                    {
                        flag = true;
                    }
                    else
                    {
                        flag = false;
                    }
                break;

            // An unknown index keeps the previous useItemPhase and turns the button off.
            default:
                Debug.Log("Something is wrong");
                break;
        }

        useItemButton.enabled = flag; //복수의 MainWindow가 발동할 시 마지막 1개만 살아남도록
    }

    public void UseItem()
    {
        // No roll happens here. The item is consumed now, armed for the next tryUpgrade, and its
        // odds are previewed.
        usedItemPhase = useItemPhase;
        int[] arr = CalculateItemedPercentage(current.Value, useItemPhase);

        upgradeInstruction1.text = $"강화 성공 확률: {arr[0]}%";
        upgradeInstruction2.text = $"강화 실패(유지)확률: {arr[1]}%";
        upgradeInstruction3.text = $"강화 실패(하락)확률: {arr[2]}%";
        upgradeInstruction4.text = $"강화 실패(파괴) 확률: {arr[3]}%";

        // The toggles are locked so the armed item cannot change before the attempt. tryUpgrade
        // unlocks them.
        mainWindownm.enabled = false;
        mainWindowum.enabled = false;
        mainWindowlp.enabled = false;
        mainWindowhp.enabled = false;
        mainWindowib.enabled = false;
        //useItemButton을 비활성화
        useItemButton.enabled = false;
        //아이템의 개수 감소
        itemCount[useItemPhase]--;
        //메인 화면 및 상점 메뉴 화면에서의 아이템 개수도 감소
        mainWindowItemCountTextArray[useItemPhase].text = itemCount[useItemPhase].ToString(); //int을 string으로 타입 변환해서 활용하기
        itemCountTextArray[useItemPhase].text = itemCount[useItemPhase].ToString();

    }

    /// <summary>
    /// Returns {success, keep, downgrade, break} percentages for tier cur with the item applied.
    /// Index -1 means no item.
    /// </summary>
    public int[] CalculateItemedPercentage(Equipment cur, int itemindex) //itempindex는 총 6개의 값이 들어감 == -1, 0, 1, 2, 3, 4
    {
        int[] arr = new int[4]; //arr[0]: 강화 성공 확률(upgradeRate), arr[1]: 강화 유지 확률(maintainRate), arr[2]: 강화 실패(하락) 확률(downgradeRate), arr[3]: 파괴 확률(breakRate)

        switch(itemindex) //phase에 따라 다르게 작용
        {
            case -1: //아이템 사용 안 했을 때
                arr[0] = cur.upgradeRate; //기본 강화 성공 확률
                arr[1] = cur.maintainRate; //기본 강화 유지 확률
                arr[2] = cur.downgradeRate; //기본 강화 실패(하락) 확률
                arr[3] = cur.breakRate; //기본 강화 실패(파괴) 확률
                return arr;

            case 0: //평범한 주문서
                int promptOne = 15; //메모용 변수 (주문서는 1개 썼다는 의미)
                arr[0] = cur.upgradeRate;
                arr[1] = cur.maintainRate;
                arr[2] = cur.downgradeRate;
                arr[3] = cur.breakRate;
                //15px 뺀 값이 0보다 작으면 0이 될 때까지 파괴 ==> 하락 ==> 유지 ==> 성공 순으로 합리적으로 빼앗는다
                if(arr[3] < promptOne)
                    {   
                        promptOne -= arr[3]; //현재의 원래 파괴 확률 만큼 빼앗고
                        arr[3] = 0; //파괴 확률은 0이 되게끔
                        
                        if(arr[2] < promptOne) //현재의 원래 하락 확률만큼 빼앗고
                        {
                            promptOne -= arr[2];
                            arr[2] = 0; //하락 확률은 0이 되게끔

                            if(arr[1] < promptOne) //현재의 원래 유지 확률만큼 빼앗았을 때
                            {
                                promptOne -= arr[1]; 
                                arr[1] = 0; //유지확률은 0이 되게끔
                            }

                            else //현재의 원래 유지 확률보다 더 적게 빼앗았을 때
                            {
                                arr[1] -= promptOne; //원래 유지 확률에서 promptOne를 뺀 만큼 재 배정
                                promptOne = 0; //promptOne은 0이 되게끔
                            }
                        }

                        else //현재의 원래 하락 확률보다 더 적게 빼앗았을 때
                        {
                            arr[2] -= promptOne; //원래 하락 확률에서 promptOne를 뺀 만큼 재 배정
                            promptOne = 0;
                        }
                    }

                else //현재의 원래 파괴 확률보다 더 적게 빼앗았을 때
                {
                    arr[3] -= promptOne; //원래 파괴 확률에서 promptOne를 뺀 만큼 재 배정
                    promptOne = 0;
                }

                // promptOne holds the part of the 15 that could not be taken, so the sum is
                // preserved.
                arr[0] += (15 - promptOne); //원래 강화 성공 확률에서 15px에서 promptOne 뺀 만큼 증가
                return arr;

            case 1: //궁극의 주문서
                // Same taking order with 45. Example {15, 40, 45, 0}: downgrade gives all 45, so
                // the result is {60, 40, 0, 0}.
                int promptTwo = 45; //메모용 변수 (주문서는 1개 썼다는 의미)
                arr[0] = cur.upgradeRate;
                arr[1] = cur.maintainRate;
                arr[2] = cur.downgradeRate;
                arr[3] = cur.breakRate;
                //45px 뺀 값이 0보다 작으면 0이 될 때까지 파괴 ==> 하락 ==> 유지 ==> 성공 순으로 합리적으로 빼앗는다
                if(arr[3] < promptTwo)
                    {   
                        promptTwo -= arr[3];
                        arr[3] = 0;
                        
                        if(arr[2] < promptTwo) 
                        {
                            promptTwo -= arr[2];
                            arr[2] = 0; 

                            if(arr[1] < promptTwo) 
                            {
                                promptTwo -= arr[1]; 
                                arr[1] = 0; 
                            }

                            else 
                            {
                                arr[1] -= promptTwo;
                                promptTwo = 0;
                            }
                        }

                        else 
                        {
                            arr[2] -= promptTwo; 
                            promptTwo = 0;
                        }
                    }

                else 
                {
                    arr[3] -= promptTwo; 
                    promptTwo = 0;
                }

                arr[0] += (45 - promptTwo);
                return arr;

            case 2: //하급 보존의 물약
                arr[0] = cur.upgradeRate;
                // Downgrade folds into keep, and break becomes downgrade. Example {30, 40, 20, 10}
                // → {30, 60, 10, 0}.
                arr[1] = cur.maintainRate + cur.downgradeRate;
                arr[2] = cur.breakRate;
                arr[3] = 0;
                return arr;

            case 3: //상급 보존의 물약
                arr[0] = cur.upgradeRate;
                // Every outcome except success becomes keep, so the tier can never drop or break.
                arr[1] = 100 - cur.upgradeRate;
                arr[2] = 0;
                arr[3] = 0;
                return arr;

            case 4: //무한한 신뢰
                // Since x never exceeds 100, this always succeeds.
                arr[0] = 100;
                arr[1] = 0;
                arr[2] = 0;
                arr[3] = 0;
                return arr;

            // An all-zero array makes tryUpgrade fall through every threshold into the break
            // branch.
            default:
                Debug.Log("Something is Wrong");
                return arr;
        }
        
    }
}
