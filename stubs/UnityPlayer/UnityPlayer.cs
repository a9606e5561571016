// Unity 플레이어를 대신하는 스텁: 씬의 스크립트를 만들어 필드를 채우고 Awake, Start, Update를 부르며
// 명령 (type, click, key, wait)을 입력, 클릭, 키 누름으로 바꾼다. 명령마다 바뀐 UI 필드를 출력한다.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UnityPlayer
{
    const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    //필요할 때만 보이는 것: 씬에서 처음에 숨겨져 있다
    static readonly Dictionary<string, string[]> hidden = new Dictionary<string, string[]>
    {
        { "Main", new[] { "confirmPanel", "panelBackground", "adminPanel", "resultPanel" } },
        { "Minigame3", new[] { "shopPanel", "background", "homeButton" } },
    };

    //버튼과 토글이 부르는 메서드 (인자가 있으면 그 값)
    static readonly Dictionary<string, (string method, int? argument)> wired = new Dictionary<string, (string, int?)>
    {
        { "GameStartButton", ("GameStart", null) }, { "GameEndButton", ("GameEnd", null) },
        { "upgradeButton", ("tryUpgrade", null) }, { "finishButton", ("ShowResultWindow", null) },
        { "shopButton", ("OpenShop", null) }, { "quitShopButton", ("QuitShop", null) },
        { "purchaseButton", ("Purchase", null) }, { "useItemButton", ("UseItem", null) },
        { "HomeButton", ("GoHome", null) }, { "homeButton", ("FinallyGoHome", null) },
        { "mainWindownm", ("SelectAnyToggle", 0) }, { "mainWindowum", ("SelectAnyToggle", 1) },
        { "mainWindowlp", ("SelectAnyToggle", 2) }, { "mainWindowhp", ("SelectAnyToggle", 3) },
        { "mainWindowib", ("SelectAnyToggle", 4) },
        { "normalMagicSheet", ("ShowNormalMagicSheetInfo", null) }, { "ultimateMagicSheet", ("ShowUltimateMagicSheetInfo", null) },
        { "lowPotion", ("ShowLowPotionInfo", null) }, { "highPotion", ("ShowHighPotionInfo", null) },
        { "infiniteBelief", ("ShowInfiniteBeliefInfo", null) },
    };

    static readonly Type[] uiTypes = { typeof(Text), typeof(InputField), typeof(Toggle), typeof(Button), typeof(Image), typeof(GameObject) };

    public MonoBehaviour script; //지금 씬의 스크립트 (없는 씬이면 null)
    List<MonoBehaviour> running = new List<MonoBehaviour>(); //Update를 받는 스크립트
    readonly Dictionary<Sprite, string> spriteNames = new Dictionary<Sprite, string>();
    Dictionary<string, string> shown = new Dictionary<string, string>();
    readonly TextWriter output;

    public UnityPlayer(TextWriter output)
    {
        this.output = output;
        Load("Main");
    }

    void Load(string scene)
    {
        output.WriteLine($"scene: {scene}");
        var scripts = new List<MonoBehaviour>();
        switch (scene)
        {
            case "Main":
                scripts.Add(new GameManager());
                scripts.Add(new MainSceneManager());
                break;
            case "Minigame1":
                scripts.Add(new Minigame1());
                break;
            case "Minigame2":
                scripts.Add(new Minigame2());
                break;
            case "Minigame3":
                scripts.Add(new Minigame3());
                break;
            default:
                output.WriteLine($"{scene}: 이 코드에는 이 씬의 스크립트가 없습니다");
                break;
        }
        script = scripts.LastOrDefault();
        running = running.Where(s => UnityEngine.Object.kept.Contains(s.gameObject)).Concat(scripts).ToList();

        foreach (var s in scripts)
        {
            Fill(s, hidden.GetValueOrDefault(scene, new string[0]));
        }
        foreach (var s in scripts)
        {
            Call(s, "Awake");
        }
        // Only the game object's state is checked, so a script that switched enabled off in Awake
        // still gets Start here, unlike Unity, which waits until the script is enabled.
        foreach (var s in scripts.Where(s => s.gameObject.activeSelf))
        {
            Call(s, "Start");
        }
        shown = new Dictionary<string, string>();
        PrintChanges();
    }

    void Fill(MonoBehaviour s, string[] hiddenNames)
    {
        foreach (var field in s.GetType().GetFields())
        {
            if (field.FieldType == typeof(Sprite[]))
            {
                var sprites = new Sprite[5]; //빈 그림
                for (int i = 0; i < sprites.Length; i++)
                {
                    sprites[i] = new Sprite();
                    spriteNames[sprites[i]] = $"{field.Name}[{i}]";
                }
                field.SetValue(s, sprites);
            }
            else if (uiTypes.Contains(field.FieldType))
            {
                var value = Activator.CreateInstance(field.FieldType);
                field.SetValue(s, value);
                if (hiddenNames.Contains(field.Name))
                {
                    (value as GameObject ?? ((Component)value).gameObject).SetActive(false);
                }
            }
        }
    }

    void Call(object target, string method, int? argument = null)
    {
        try
        {
            target.GetType().GetMethod(method, Members)?.Invoke(target, argument.HasValue ? new object[] { argument.Value } : null);
        }
        catch (TargetInvocationException e) //Unity처럼 예외를 기록하고 계속한다
        {
            output.WriteLine($"{e.InnerException.GetType().Name}: {e.InnerException.Message}");
        }
    }

    public void Run(string line)
    {
        string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        if (script == null)
        {
            output.WriteLine("이 씬에는 스크립트가 없습니다");
            return;
        }
        int number = 0;
        double seconds = 0;
        switch (words[0])
        {
            case "type" when words.Length >= 2:
                Type(words[1], words.Length == 3 ? words[2] : "");
                break;
            case "click" when words.Length == 2 || words.Length == 3 && int.TryParse(words[2], out number):
                Click(words[1], words.Length == 3 ? number : (int?)null);
                break;
            case "key" when words.Length == 2:
                Input.pressed = (KeyCode)char.ToLowerInvariant(words[1][0]);
                Frame();
                Input.pressed = KeyCode.None;
                break;
            case "wait" when words.Length == 2 && double.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds):
                for (int frame = (int)Math.Round(seconds * 60); frame > 0; frame--)
                {
                    Frame();
                }
                break;
            default:
                output.WriteLine("명령: type FIELD TEXT | click NAME [N] | key C | wait S");
                return;
        }
        PrintChanges();
        string scene = SceneManager.requested;
        if (scene != null)
        {
            SceneManager.requested = null;
            Load(scene);
        }
    }

    void Type(string name, string text)
    {
        switch (script.GetType().GetField(name)?.GetValue(script))
        {
            case Text t:
                t.text = text;
                break;
            case InputField f:
                f.text = text;
                break;
            default:
                output.WriteLine($"{name}: 입력할 곳이 아닙니다");
                break;
        }
    }

    void Click(string name, int? argument)
    {
        var control = script.GetType().GetField(name)?.GetValue(script) as Behaviour;
        if (control is Button || control is Toggle)
        {
            if (!control.enabled || !control.gameObject.activeSelf)
            {
                return; //꺼져 있거나 숨겨진 것은 눌리지 않는다
            }
            if (control is Toggle toggle)
            {
                toggle.isOn = !toggle.isOn;
            }
            if (wired.TryGetValue(name, out var call))
            {
                Call(script, call.method, call.argument);
            }
        }
        else if (!script.GetType().GetFields().Any(f => f.FieldType == typeof(Button)) && script.GetType().GetMethod(name) != null)
        {
            //버튼을 필드로 갖지 않는 스크립트: 버튼이 부르는 public 메서드
            Call(script, name, argument);
        }
        else
        {
            output.WriteLine($"{name}: 누를 수 있는 것이 아닙니다");
        }
    }

    void Frame()
    {
        // Unlike Unity, where deltaTime is the measured length of the last frame, every frame here
        // lasts exactly 1/60 s, so "wait 0.5" runs Math.Round(0.5 * 60) = 30 frames of Update.
        Time.deltaTime = 1 / 60f;
        foreach (var s in running.Where(s => s.enabled && s.gameObject.activeSelf).ToList())
        {
            Call(s, "Update");
        }
    }

    void PrintChanges()
    {
        if (script == null)
        {
            return;
        }
        foreach (var field in script.GetType().GetFields())
        {
            string value = Show(field.GetValue(script));
            if (value != null && shown.GetValueOrDefault(field.Name) != value)
            {
                shown[field.Name] = value;
                output.WriteLine($"{field.Name}: {value}");
            }
        }
    }

    string Show(object value)
    {
        string state = value switch
        {
            Text t => t.text.Replace("\n", "\\n"),
            InputField f => f.text,
            Toggle t => t.isOn ? "on" : "off",
            Button b => b.gameObject.activeSelf ? "shown" : "hidden",
            GameObject g => g.activeSelf ? "shown" : "hidden",
            Image i => $"{i.color}, {(i.sprite == null ? "no sprite" : spriteNames.GetValueOrDefault(i.sprite))}",
            _ => null,
        };
        if (value is Behaviour behaviour && state != null)
        {
            if (!(value is Button) && !behaviour.gameObject.activeSelf)
            {
                state += " (hidden)";
            }
            if (!behaviour.enabled)
            {
                state += " (disabled)";
            }
        }
        return state;
    }
}
