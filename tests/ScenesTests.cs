/*
 * Plays the game scene by scene through UnityPlayer text commands: type, click, wait and key. The
 * tests check the UI fields of player.script, the loaded scene's script. ToMinigame1, ToMinigame2
 * and ToMinigame3 build on one another, so a test can start at any minigame. Play fixes the shared
 * static state first: the played-once flag and the random seed. Minigame3Tests reuses Play and
 * these lists.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

//플레이어가 씬을 불러오고 명령으로 움직이는 그대로
public class ScenesTests
{
    /// <summary>
    /// A nickname, the newbie role, then start and confirm, which loads Minigame1.
    /// </summary>
    internal static readonly string[] ToMinigame1 = { "type nameText 홍길동", "click newbieToggle", "click GameStart", "click ReallyGameStart" };
    /// <summary>
    /// Then the number 42, which Minigame1 stores before loading Minigame2.
    /// </summary>
    internal static readonly string[] ToMinigame2 = ToMinigame1.Concat(new[] { "type NumberText 42", "click DecideNumber" }).ToArray();
    /// <summary>
    /// Then playing Minigame2 without pressing keys, giving the score 0 seen later, and ending it
    /// to load Minigame3.
    /// </summary>
    internal static readonly string[] ToMinigame3 = ToMinigame2.Concat(new[] { "click GameStartButton", "wait 20", "click GameEndButton" }).ToArray();

    //이 PC에서 처음 하는 게임: 같은 난수 순서로
    internal static (UnityPlayer player, StringWriter output) Play(params string[] commands)
    {
        // Clears the played-once flag so a flag saved by an earlier test does not block GameStart
        // with the already-played warning.
        PlayerPrefs.SetInt("gamedone", 0);
        // Seed 1 repeats every random roll, which the upgrade outcomes asserted in Minigame3Tests
        // depend on.
        UnityEngine.Random.InitState(1);
        var output = new StringWriter();
        var player = new UnityPlayer(output);
        foreach (string command in commands)
        {
            player.Run(command);
        }
        return (player, output);
    }

    [Fact]
    public void MainStartsAGameOnlyWithANicknameAndOneRole()
    {
        // The nickname is set but no role is toggled, so the game does not start.
        var (player, output) = Play("type nameText 홍길동", "click GameStart");
        var main = (MainSceneManager)player.script;
        Assert.Equal("Something is wrong", main.warningText.text); //역할 없음
        // Typing with no value empties the field, so the nickname warning follows.
        player.Run("type nameText");
        player.Run("click newbieToggle");
        player.Run("click GameStart");
        Assert.Equal("닉네임을 입력하세요", main.warningText.text);
        player.Run("type nameText 홍길동");
        player.Run("click oldbieToggle");
        player.Run("click GameStart");
        Assert.Equal("Something is wrong", main.warningText.text); //역할 둘 다
        Assert.False(main.confirmPanel.activeSelf);

        // A second click turns the toggle off again, leaving only the newbie role.
        player.Run("click oldbieToggle");
        player.Run("click GameStart");
        Assert.True(main.confirmPanel.activeSelf);
        Assert.Equal("이름: 홍길동", main.nameOnPanel.text);
        Assert.Equal("역할: 신입회원/준회원", main.roleOnPanel.text);
        player.Run("click GoBack");
        Assert.False(main.confirmPanel.activeSelf);

        player.Run("click practiceMode");
        player.Run("click GameStart");
        player.Run("click ReallyGameStart");
        Assert.True(GameManager.Instance.practiceMode);
        Assert.IsType<Minigame1>(player.script);
        // Carriage returns are removed so the expected text matches on any newline style.
        Assert.Contains("scene: Minigame1\nNumberText: \nwarningText: \n", output.ToString().Replace("\r", ""));
    }

    [Fact]
    public void AWholeGameShowsItsResultsAndIsPlayedOnceOnThisPc()
    {
        // A fresh start with no played game gives the no-data warning instead of the panel.
        var (player, _) = Play("click OpenResultPanel");
        Assert.Equal("아직 플레이한 데이터가 없습니다!", ((MainSceneManager)player.script).warningText.text);

        foreach (string command in ToMinigame3.Concat(new[] { "click upgradeButton", "click finishButton", "click HomeButton", "click homeButton", "click OpenResultPanel" }))
        {
            player.Run(command);
        }
        var main = (MainSceneManager)player.script;
        Assert.True(main.resultPanel.activeSelf);
        // Minigame2 scored 0 with no keys pressed, and one upgrade left Minigame3 at 2 points.
        Assert.Equal(new[] { "이름: 홍길동", "신입회원/준회원", "첫 번째 게임 숫자: 42", "두 번째 게임 점수: 0", "세 번째 게임 점수: 2" },
            new[] { main.playerName.text, main.roleText.text, main.game1Number.text, main.game2Score.text, main.game3Score.text });

        player.Run("click QuitResultPanel");
        player.Run("type nameText 홍길동");
        player.Run("click newbieToggle");
        player.Run("click GameStart");
        // The flag saved by HomeButton now blocks a second normal game.
        Assert.Equal("이 PC에서 이미 게임을 플레이했습니다", main.warningText.text);
        Assert.False(main.confirmPanel.activeSelf);
        // Practice mode gets past that block and opens the confirm panel.
        player.Run("click practiceMode");
        player.Run("click GameStart");
        Assert.True(main.confirmPanel.activeSelf);
        Assert.Equal("연습 모드입니다", main.inform.text);

        //결과를 가진 플레이어가 없으면 (다시 켠 뒤처럼) 결과 대신 경고
        player.Run("click GoBack");
        player.Run("click OpenResultPanel");
        Assert.False(main.resultPanel.activeSelf);
        Assert.Equal("아직 플레이한 데이터가 없습니다!", main.warningText.text);

        //연습 모드는 한 번 한 플레이 기록을 지우지 않는다
        player.Run("click GameStart");
        player.Run("click ReallyGameStart");
        Assert.IsType<Minigame1>(player.script);
        // Starting a practice game leaves the saved flag at 1.
        Assert.Equal(1, PlayerPrefs.GetInt("gamedone"));
    }

    [Fact]
    public void MainAdminLoginNeedsThePassword()
    {
        // A wrong password shows a warning and keeps the main scene.
        var (player, output) = Play("click ShowAdminPanel", "type inputField 1234", "click AdminLogin");
        Assert.Equal("비밀번호가 일치하지 않습니다", ((MainSceneManager)player.script).adminPanelWarning.text);
        player.Run("type inputField ADMIN_PASSWORD");
        player.Run("click AdminLogin");
        // After the Admin scene loads, player.script is null, so the test checks the printed scene
        // line instead.
        Assert.Null(player.script);
        Assert.Contains("scene: Admin", output.ToString());
    }

    [Fact]
    public void Minigame1TakesANumberFrom1To100()
    {
        var (player, _) = Play(ToMinigame1);
        var minigame = (Minigame1)player.script;
        // Out-of-range and non-numeric input each give their own warning, and the same script
        // stays loaded.
        foreach (var (typed, warning) in new[] { ("0", "정상적인 범위 (1~100)의 숫자를 입력해 주세요!"), ("abc", "숫자를 입력해 주세요!"), ("101", "정상적인 범위 (1~100)의 숫자를 입력해 주세요!") })
        {
            player.Run($"type NumberText {typed}");
            player.Run("click DecideNumber");
            Assert.Equal(warning, minigame.warningText.text);
            Assert.Same(minigame, player.script);
        }
        player.Run("type NumberText 42");
        player.Run("click DecideNumber");
        Assert.Equal(42, GameManager.Instance.currentPlayer.gameOneNumber);
        Assert.IsType<Minigame2>(player.script);
    }

    [Fact]
    public void Minigame2ScoresTheRightKeyUntilTimeIsUp()
    {
        // After this wait the round is running and the background is green.
        var (player, _) = Play(ToMinigame2.Concat(new[] { "click GameStartButton", "wait 7" }).ToArray());
        var minigame = (Minigame2)player.script;
        Assert.Equal(Color.green, minigame.background.color);
        string prompt = minigame.instruction.text; //Press 'X' key! 또는 ?
        // In "Press 'X' key!" the key letter is at index 7, after the opening quote.
        char key = char.ToLower(prompt[7]);
        // For a prompt ending in "?", it presses '2' when index 7 holds '1' and '1' otherwise; for
        // other prompts it presses that letter in lower case.
        player.Run($"key {(prompt.EndsWith("?") ? (key == '1' ? '2' : '1') : key)}");
        // An accepted key moves on to a new prompt.
        Assert.NotEqual(prompt, minigame.instruction.text); //다음 키

        // After this further wait the score is positive and the end button is showing.
        player.Run("wait 12");
        Assert.True(GameManager.Instance.currentPlayer.gameTwoScore > 0);
        Assert.True(minigame.GameEndButton.gameObject.activeSelf);
        player.Run("click GameEndButton");
        Assert.IsType<Minigame3>(player.script);
    }
}
