/*
 * Holds one sword tier for the upgrade minigame: its name, point value, upgrade cost and the
 * percentage odds of each upgrade outcome.
 */
using UnityEngine;

public class Equipment
{
    public string name; //name: 무기명
    public int pts; 
    public int upgradeCost; //upgradeCost: 강화 비용
    /// <summary>
    /// The four rates are stacked as bands over a 1–100 roll, so together they should total 100.
    /// </summary>
    public int upgradeRate; //upgradeRate: 강화 성공 확률
    public int maintainRate; 
    public int downgradeRate;
    public int breakRate;

    public Equipment(string name, int pts, int upgradeCost, int upgradeRate, int maintainRate, int downgradeRate, int breakRate)
    {
        this.name = name;
        this.pts = pts;
        this.upgradeCost = upgradeCost;
        this.upgradeRate = upgradeRate;
        this.maintainRate = maintainRate;
        this.downgradeRate = downgradeRate;
        this.breakRate = breakRate; 
    }
}
