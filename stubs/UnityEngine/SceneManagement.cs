// Unity 엔진을 대신하는 스텁 (UnityEngine.SceneManagement): 불러올 씬을 적어 두면 플레이어가 프레임 끝에 불러온다
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static string requested; //불러 달라고 한 씬 (플레이어가 읽고 비운다)

        public static void LoadScene(string sceneName)
        {
            requested = sceneName;
        }
    }
}
