// Unity 엔진을 대신하는 스텁 (UnityEngine): 스크립트가 쓰는 멤버만, Unity에서 하는 일 그대로
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class Object
    {
        //씬을 불러와도 남는 오브젝트 (플레이어가 읽는다)
        public static readonly List<Object> kept = new List<Object>();

        public static void DontDestroyOnLoad(Object target)
        {
            // Only the object passed in is recorded, so passing a component here does not keep its
            // game object across loads, unlike Unity, which keeps the component's whole game
            // object.
            kept.Add(target);
        }

        /// <summary>
        /// This stub hides a game object at once instead of after the current frame as in Unity,
        /// and destroying a component only drops it from kept rather than removing it.
        /// </summary>
        public static void Destroy(Object obj) //파괴된 오브젝트는 씬에서 빠진다: 숨겨지고 스크립트가 돌지 않는다
        {
            kept.Remove(obj);
            if (obj is GameObject gameObject)
            {
                gameObject.SetActive(false);
            }
        }
    }

    public class GameObject : Object
    {
        public bool activeSelf { get; private set; } = true;

        public void SetActive(bool value)
        {
            activeSelf = value;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; } = new GameObject(); //컴포넌트마다 자기 오브젝트
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
    }

    public class Sprite : Object
    {
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color green => new Color(0, 1, 0, 1);
        public static Color white => new Color(1, 1, 1, 1);

        public override string ToString() => $"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})";
    }

    //Unity의 키 코드는 문자 코드와 같다: '1'-'9', 'a'-'z'
    public enum KeyCode
    {
        None = 0,
        Alpha1 = 49, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
    }

    public static class PlayerPrefs //실행 파일 옆의 작은 텍스트 파일에 "키=값"으로 남긴다
    {
        static readonly string path = Path.Combine(System.AppContext.BaseDirectory, "PlayerPrefs.txt");

        static Dictionary<string, int> Read()
        {
            var values = new Dictionary<string, int>();
            if (File.Exists(path))
            {
                foreach (string line in File.ReadAllLines(path))
                {
                    string[] pair = line.Split('=', 2);
                    values[pair[0]] = int.Parse(pair[1]);
                }
            }
            return values;
        }

        public static int GetInt(string key)
        {
            return Read().GetValueOrDefault(key); //한 번도 저장하지 않은 키는 0
        }

        public static void SetInt(string key, int value)
        {
            var values = Read();
            values[key] = value;
            var lines = new List<string>();
            foreach (var pair in values)
            {
                lines.Add($"{pair.Key}={pair.Value}");
            }
            File.WriteAllLines(path, lines);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            System.Console.WriteLine(message);
        }
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static void InitState(int seed) //같은 난수 순서를 다시 얻을 때
        {
            random = new System.Random(seed);
        }

        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);

        /// <summary>
        /// Here the maximum is never returned, since NextDouble stays below 1, while Unity's float
        /// Range can return it.
        /// </summary>
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)random.NextDouble() * (maxInclusive - minInclusive);
    }

    public static class Time
    {
        public static float deltaTime; //이번 프레임의 시간 (플레이어가 넣는다)
    }

    public static class Mathf
    {
        public static int Max(int a, int b) => a > b ? a : b;

        public static float Max(float a, float b) => a > b ? a : b;
    }

    public static class Input
    {
        public static KeyCode pressed; //이번 프레임에 눌린 키 (플레이어가 넣는다, 없으면 None)

        public static bool anyKeyDown => pressed != KeyCode.None;

        public static bool GetKeyDown(KeyCode key) => anyKeyDown && pressed == key;
    }

    public static class Application
    {
        public static void Quit()
        {
            System.Environment.Exit(0); //프로그램 종료
        }
    }
}
