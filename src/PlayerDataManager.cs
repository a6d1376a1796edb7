using UnityEngine;

/// <summary>
/// The player's data, kept in PlayerPrefs: gems, chests, boosters and the tank to try.
/// </summary>
public static class PlayerDataManager
{
    public static int Gems
    {
        get => PlayerPrefs.GetInt("Gems");
        private set => PlayerPrefs.SetInt("Gems", value);
    }

    public static int Chests
    {
        get => PlayerPrefs.GetInt("Chests");
        set => PlayerPrefs.SetInt("Chests", value);
    }

    public static int Boosters
    {
        get => PlayerPrefs.GetInt("Boosters");
        set => PlayerPrefs.SetInt("Boosters", value);
    }

    /// <summary>
    /// The tank the player tries in the next round.
    /// </summary>
    public static int TankToTry
    {
        get => PlayerPrefs.GetInt("TankToTry");
        set => PlayerPrefs.SetInt("TankToTry", value);
    }

    public static void AddGems(int gems, bool updateTopMenu)
    {
        Gems += gems;
        if (updateTopMenu)
            MenuController.UpdateTopMenu();
    }
}
