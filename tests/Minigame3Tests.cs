using Xunit;

//스크립트가 정적 상태 (GameManager.Instance, PlayerPrefs, 불러올 씬)를 함께 쓰므로 테스트는 하나씩 돈다
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Minigame3Tests
{
    [Fact]
    public void ItemsChangeTheOddsOfADroppingAndBreakingLevel()
    {
        var ironSword = new Equipment("철 검", 12, 100000, 35, 0, 55, 10);
        var minigame = new Minigame3();

        Assert.Equal(new[] { 35, 0, 55, 10 }, minigame.CalculateItemedPercentage(ironSword, -1)); //아이템 없음
        Assert.Equal(new[] { 50, 0, 50, 0 }, minigame.CalculateItemedPercentage(ironSword, 0)); //파괴 10, 하락 5를 성공으로
        Assert.Equal(new[] { 80, 0, 20, 0 }, minigame.CalculateItemedPercentage(ironSword, 1)); //파괴 10, 하락 35를 성공으로
        Assert.Equal(new[] { 35, 65, 0, 0 }, minigame.CalculateItemedPercentage(ironSword, 3));
        Assert.Equal(new[] { 100, 0, 0, 0 }, minigame.CalculateItemedPercentage(ironSword, 4));
    }
}
