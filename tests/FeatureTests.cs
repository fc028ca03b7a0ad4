/*
 * Plays the game through GameTest's helpers, Play for the commands Run takes and Sql for the
 * database, and checks the screen text or rows of PlayerInfo. Sql binds @p0, @p1 and on to its
 * extra arguments in order.
 */
using System.Globalization;
using UnityEngine;
using Xunit;

/// <summary>
/// One test a feature of the game, as the player plays it.
/// </summary>
public class FeatureTests : GameTest
{
    [Fact]
    public void NewPetIsPreviewedAndStoredAsChosen()
    {
        // The name holds a single quote, and the stored row must give it back unchanged.
        string screen = Play("load NewGame", "ChangeName O'Neil", "ChangeColor Red", "ChangeType Dog", "ChangePersonality Lazy", "ChangeAccessory Hat");
        Assert.Contains("preview: sprite=Dog color=(159,46,46)", screen);
        Play("CreatePet");
        // SpriteName follows Type, and a new pet starts with Hunger 1.
        Assert.Equal("O'Neil|Red|Dog|Dog|Lazy|Hat|1", Sql("SELECT Name || '|' || Color || '|' || Type || '|' || SpriteName || '|' || Personality || '|' || Accessory || '|' || Hunger FROM PlayerInfo WHERE Player_id = @p0", 1));
    }

    [Fact]
    public void SaveSlotShowsItsPetAndChoosingItOpensTheMainScreen()
    {
        NewPet("Cat", "Green");
        string screen = Play("load Saves");
        Assert.Contains("slot 1: sprite=Cat color=(21,192,23)", screen);
        // An empty slot falls back to the Invalid sprite in plain white.
        Assert.Contains("slot 2: sprite=Invalid color=(255,255,255)", screen);
        Assert.StartsWith("[MainScreen]", Play("PlayerInfGoTo 1"));
        // Choosing a slot records its number under playerid.
        Assert.Equal(1, PlayerPrefs.GetInt("playerid"));
    }

    [Fact]
    public void MainScreenPaintsTheChosenSlotsPet()
    {
        NewPet("Cat", "Green");
        NewPet("Fox", "Pink");
        Assert.Contains("pet: sprite=Fox color=(255,174,187)", Play("load Saves", "PlayerInfGoTo 2"));
    }

    [Fact]
    public void NeedsComeFromTheChosenSlotAndDrain()
    {
        NewPet("Cat", "Green");
        NewPet("Fox", "Pink");
        // @p0 to @p3 are the four needs and @p4 the slot.
        Sql("UPDATE PlayerInfo SET Hunger = @p0, Thirst = @p1, Sleep = @p2, Fun = @p3 WHERE Player_id = @p4", "0.3", "0.4", "0.5", "0.6", 2);
        string screen = Play("load Saves", "PlayerInfGoTo 2", "wait 10");
        // Bars print rounded to three decimals, so 0.299 means 0.3 has drained to between 0.2985
        // and 0.2995.
        Assert.Contains("hunger: fill=0.299\n", screen);
        Assert.Contains("thirst: fill=0.399\n", screen);
        Assert.Contains("sleep: fill=0.499\n", screen);
        Assert.Contains("fun: fill=0.599\n", screen);
    }

    [Fact]
    public void FoodIsSpentAndFeedsThePet()
    {
        NewPet("Cat", "Green");
        // With no WHERE every row is set; here there is only one pet.
        Sql("UPDATE PlayerInfo SET Hunger = @p0, Thirst = @p1", "0", "0.1");
        string screen = Play("load Saves", "PlayerInfGoTo 1", "UseItem Water", "UseItem Meat");
        Assert.Contains("Text 1: text=2", screen);
        Assert.Contains("Text 2: text=2", screen);
        // The trailing line break makes 0.4 match only the whole value, not 0.45.
        Assert.Contains("hunger: fill=0.4\n", screen);
        Assert.Contains("thirst: fill=0.6\n", screen);
        screen = Play("UseItem NutFood");
        Assert.Contains("Text 3: text=2", screen);
        // NutFood takes thirst from 0.6 down to 0.575, a drop of 0.025.
        Assert.Contains("thirst: fill=0.575\n", screen);
    }

    [Fact]
    public void DyeIsSpentAndRecoloursThePetAndItsRow()
    {
        NewPet("Cat", "Green");
        string screen = Play("load Saves", "PlayerInfGoTo 1", "UseItem Blue");
        Assert.Contains("pet: sprite=Cat color=(133,128,190)", screen);
        Assert.Contains("Text 8: text=2", screen);
        // The dye also changes the stored color.
        Assert.Equal("Blue", Sql("SELECT Color FROM PlayerInfo WHERE Player_id = @p0", 1));
    }

    [Fact]
    public void SavedNeedsComeBackWhenTheSlotIsChosenAgain()
    {
        NewPet("Cat", "Green");
        NewPet("Fox", "Pink");
        Sql("UPDATE PlayerInfo SET Hunger = @p0 WHERE Player_id = @p1", "0.3", 2);
        Play("load Saves", "PlayerInfGoTo 2", "wait 10", "Save");
        // Saving after ten seconds stores the drained value, just under 0.3.
        Assert.InRange(float.Parse(Sql("SELECT Hunger FROM PlayerInfo WHERE Player_id = @p0", 2), CultureInfo.InvariantCulture), 0.298f, 0.2999f);
        // The other slot's row keeps its starting 1.
        Assert.Equal("1", Sql("SELECT Hunger FROM PlayerInfo WHERE Player_id = @p0", 1));
        Assert.Contains("hunger: fill=0.299\n", Play("load Saves", "PlayerInfGoTo 2"));
    }

    [Fact]
    public void SnakeScoreIsPaidAsCoinsOnce()
    {
        PlayerPrefs.SetInt("snakeScore", 7);
        // A score of 7 pays 700 coins, 100 a point; the second load shows the same 700, so the
        // score is paid only once.
        Assert.Contains("coins: text=700\n", Play("load MainScreen"));
        Assert.Contains("coins: text=700\n", Play("load MainScreen"));
    }

    [Fact]
    public void AxesWalkThePetAndLeftMirrorsIt()
    {
        // The expected position is one unit along the diagonal, each component 1/√2 ≈ 0.707, and
        // the leftward move shows as mirrored.
        Assert.Contains("pos=(-0.707,0.707) mirrored", Play("load MainScreen", "axis -1 1", "wait 1"));
    }

    [Fact]
    public void EscapePausesAndEscapeWhilePausedUnfreezes()
    {
        string screen = Play("load MainScreen", "key Escape");
        Assert.StartsWith("[MainScreen, PauseMenu]", screen);
        // While paused the pet's body is Kinematic; the second Escape sets it back to Dynamic.
        Assert.Contains(" Kinematic\n", screen);
        Assert.Contains(" Dynamic\n", Play("key Escape"));
    }

    [Fact]
    public void LocationChangeDropsTheCurtainsSwapsTheBackgroundAndRaisesThem()
    {
        Assert.Contains("background: sprite=Room", Play("load MainScreen", "ChangeLocationAnim Park"));
        // 1.52 s in: down to -15 in the first second, then rising 6.4 a second.
        string screen = Play("wait 1.5");
        Assert.Contains("background: sprite=Park", screen);
        // The 1.52 s are the load frame, the button frame and 75 waited frames; 0.52 s of rising
        // at 6.4 a second lifts the curtains 3.328 above -15, to -11.672, and one more second
        // brings them back to -8.6.
        Assert.Contains("curtains: sprite=Curtains color=(255,255,255) pos=(0,-11.672)", screen);
        Assert.Contains("curtains: sprite=Curtains color=(255,255,255) pos=(0,-8.6)", Play("wait 1"));
    }

    [Fact]
    public void InventoryScreenSlidesOpenAndClosed()
    {
        // Opening slides the panel from -512 to 512 within the waited second; closing slides it
        // back.
        Assert.Contains("inventory: pos=(0,512)", Play("load MainScreen", "OpenInventory", "wait 1"));
        Assert.Contains("inventory: pos=(0,-512)", Play("CloseInventory", "wait 1"));
    }
}
