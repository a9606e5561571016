using UnityEngine;

public class GameManager : MonoBehaviour
{
    private static GameManager instance; //지역에서 유일한 변수

    public Player currentPlayer;
    public bool practiceMode; //기본값은 false

    private void Awake()
    {
        if(null == instance) //만약 전역에서 인스턴스가 비어있다면
        {
            instance = this; //인스턴스에는 게임매니저가 들어갈 수 있도록
            DontDestroyOnLoad(this.gameObject); //씬이 넘어가도 삭제가 되지 않게끔 (instance가 계속 유지됨)
        }
        else //만약에 인스턴스가 이미 존재(true) 한다면?
        {
            // Destroys the whole duplicate GameObject, including its other components; only the
            // first GameManager to wake is kept.
            Destroy(this.gameObject); //게임매니저가 존재함에도 새로운 인스턴스가 존재한다면 파괴시킴
        }
    }

    /// <summary>
    /// Returns null until some GameManager has run Awake, so callers should check for null.
    /// </summary>
    public static GameManager Instance
    {
        get
        {
            if (null == instance)
            {
                return null;
            }

            return instance; //instance 라는 변수는 오직 get으로만 호출할 수 있다
        }
    }

    // Start is called before the first frame update
    public void Start()
    {
    }
}
