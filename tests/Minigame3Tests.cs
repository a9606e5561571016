/*
 * Tests the third minigame, the upgrade game, with unit checks of the odds and with runs through a
 * UnityPlayer. The runs start from ScenesTests.Play with the ToMinigame3 commands, then read UI
 * texts from player.script cast to Minigame3. Reflection reaches private members to place the game
 * in states that money or seeded rolls do not reach. Those members are equipList, current and
 * OperateEquipmentBreak.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Linq;
using Xunit;

//스크립트가 정적 상태 (GameManager.Instance, PlayerPrefs, 불러올 씬)를 함께 쓰므로 테스트는 하나씩 돈다
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Minigame3Tests
{
    /// <summary>
    /// Selects non-public instance members for the reflection calls on Minigame3 below.
    /// </summary>
    const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;

    [Fact]
    public void ItemsChangeTheOddsOfADroppingAndBreakingLevel()
    {
        // Only the last four arguments show up in the asserts: with no item they come back
        // unchanged as success, keep, drop and break percentages.
        var ironSword = new Equipment("철 검", 12, 100000, 35, 0, 55, 10);
        var minigame = new Minigame3();

        Assert.Equal(new[] { 35, 0, 55, 10 }, minigame.CalculateItemedPercentage(ironSword, -1)); //아이템 없음
        Assert.Equal(new[] { 50, 0, 50, 0 }, minigame.CalculateItemedPercentage(ironSword, 0)); //파괴 10, 하락 5를 성공으로
        // Item 1 adds the break 10 and the drop 35 to success (35 + 10 + 35 = 80), leaving drop 55
        // - 35 = 20.
        Assert.Equal(new[] { 80, 0, 20, 0 }, minigame.CalculateItemedPercentage(ironSword, 1)); //파괴 10, 하락 35를 성공으로
        Assert.Equal(new[] { 35, 55, 10, 0 }, minigame.CalculateItemedPercentage(ironSword, 2)); //하락 대신 유지, 파괴 대신 하락
        // Item 3 turns both drop 55 and break 10 into keep, giving 0 + 55 + 10 = 65.
        Assert.Equal(new[] { 35, 65, 0, 0 }, minigame.CalculateItemedPercentage(ironSword, 3));
        Assert.Equal(new[] { 100, 0, 0, 0 }, minigame.CalculateItemedPercentage(ironSword, 4));
    }

    //강화를 실패가 나올 때까지 (많아야 8번) 누르고, 굴린 강화가 실패했는지
    static bool UpgradeUntilAFailure(UnityPlayer player, Minigame3 minigame)
    {
        // Gives up after eight presses and reports false if every one succeeded.
        for (int i = 0; i < 8; i++)
        {
            player.Run("click upgradeButton");
            if (minigame.resultText.text != "강화 성공!")
            {
                // A refusal for lack of money is not a failed roll, so it returns false.
                return minigame.resultText.text != "돈이 부족합니다!";
            }
        }
        return false;
    }

    [Fact]
    public void AnItemCountsOnlyForTheOneUpgradeAfterItIsUsed()
    {
        var (player, _) = ScenesTests.Play(ScenesTests.ToMinigame3.Append("click mainWindowib").ToArray()); //골랐지만 없는 무한한 신뢰
        var minigame = (Minigame3)player.script;
        Assert.False(minigame.useItemButton.enabled);
        Assert.True(UpgradeUntilAFailure(player, minigame)); //기본 확률

        player.Run("click shopButton");
        player.Run("click infiniteBelief");
        player.Run("click purchaseButton");
        player.Run("click quitShopButton");
        // Uses the one bought item, which the next asserts show makes the following upgrade
        // succeed.
        player.Run("click useItemButton");
        // Read before the upgrade so the test can check the item's upgrade reached exactly this
        // value.
        string next = minigame.nextPts.text;
        player.Run("click upgradeButton");
        Assert.Equal(next, minigame.currentPts.text);
        // A failure within eight presses shows the item no longer applies after its one upgrade.
        Assert.True(UpgradeUntilAFailure(player, minigame)); //다시 기본 확률
    }

    [Fact]
    public void UpgradesAndPurchasesNeedTheMoney()
    {
        var (player, _) = ScenesTests.Play(ScenesTests.ToMinigame3);
        var minigame = (Minigame3)player.script;
        player.Run("click upgradeButton");
        Assert.Equal(new[] { "강화 성공!", "2 pts", "남은 돈: 1590000" }, new[] { minigame.resultText.text, minigame.currentPts.text, minigame.money.text });

        player.Run("click shopButton"); //평범한 주문서가 골라져 있다
        // The normal scroll costs 1590000 - 1540000 = 50000.
        player.Run("click purchaseButton");
        Assert.Equal(new[] { "구매 완료!", "1", "남은 돈: 1540000" }, new[] { minigame.shopInfoText.text, minigame.nmCount.text, minigame.money.text });
        player.Run("click infiniteBelief");
        // Six tries buy only five: (1540000 - 40000) / 5 = 300000 each, and the sixth is refused
        // because 40000 is short of 300000.
        for (int i = 0; i < 6; i++)
        {
            player.Run("click purchaseButton");
        }
        Assert.Equal(new[] { "돈이 부족합니다!", "5", "남은 돈: 40000" }, new[] { minigame.shopInfoText.text, minigame.ibCount.text, minigame.money.text });
        player.Run("click quitShopButton");

        player.Run("click mainWindowib");
        player.Run("click useItemButton");
        // Using the item takes one from both counts, 5 to 4, and the shown odds become 100%.
        Assert.Equal(new[] { "4", "4", "강화 성공 확률: 100%" }, new[] { minigame.ibCount.text, minigame.mainWindowibCount.text, minigame.upgradeInstruction1.text });
        player.Run("click upgradeButton");
        Assert.Equal("3 pts", minigame.currentPts.text);
        // These two presses spend the last 40000, and the press that finds too little money is
        // refused.
        player.Run("click upgradeButton");
        player.Run("click upgradeButton");
        Assert.Equal(new[] { "돈이 부족합니다!", "남은 돈: 0" }, new[] { minigame.resultText.text, minigame.money.text });

        //돈으로는 마지막 단계에 닿지 않는다: 마지막 장비를 바로 든다
        var equipList = (LinkedList<Equipment>)typeof(Minigame3).GetField("equipList", Private).GetValue(minigame);
        // Moves the game straight to the last node of its equipment list.
        typeof(Minigame3).GetField("current", Private).SetValue(minigame, equipList.Last);
        player.Run("click upgradeButton");
        Assert.Equal("최종 단계이므로 업그레이드할 수 없습니다", minigame.resultText.text);
    }

    [Fact]
    public void TheResultIsSavedOnlyOutOfPracticeMode()
    {
        var (player, _) = ScenesTests.Play(ScenesTests.ToMinigame3);
        var minigame = (Minigame3)player.script;
        player.Run("click upgradeButton");
        player.Run("click finishButton");
        Assert.Equal(new[] { "나무 검", "2 pts" }, new[] { minigame.finalSwordName.text, minigame.finalPoint.text });
        // Breaks the sword through the private method, with no arguments.
        typeof(Minigame3).GetMethod("OperateEquipmentBreak", Private).Invoke(minigame, null); //검이 파괴됨
        // After the break this press leaves currentPts at "2 pts", as the next assert shows.
        player.Run("click upgradeButton"); //꺼진 버튼
        player.Run("click finishButton");
        Assert.Equal(new[] { "장비 파괴됨", "0", "2 pts" }, new[] { minigame.finalSwordName.text, minigame.finalPoint.text, minigame.currentPts.text });
        // The broken sword scores 0 for the third game.
        Assert.Equal(0, GameManager.Instance.currentPlayer.gameThreeScore);

        // The capital HomeButton saves the result and marks this PC as played; the lowercase
        // homeButton then returns to the main scene.
        player.Run("click HomeButton");
        Assert.Equal(1, UnityEngine.PlayerPrefs.GetInt("gamedone"));
        Assert.Equal("데이터를 저장했습니다", minigame.serverStatusText.text);
        player.Run("click homeButton");
        Assert.IsType<MainSceneManager>(player.script);

        (player, _) = ScenesTests.Play(new[] { "click practiceMode" }.Concat(ScenesTests.ToMinigame3).Append("click HomeButton").ToArray());
        Assert.Equal(0, UnityEngine.PlayerPrefs.GetInt("gamedone"));
        Assert.Equal("연습 모드이므로 데이터를 저장하지 않습니다", ((Minigame3)player.script).serverStatusText.text);
    }
}
