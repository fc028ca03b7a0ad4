/*
 * Drives the game through text commands on each test's fresh database copy, then checks both
 * screen text and stored rows. Each test creates one pet, which becomes slot 1, before opening it
 * from Saves.
 */
using System.Globalization;
using Xunit;

/// <summary>
/// The rules that the features rest on.
/// </summary>
public class RuleTests : GameTest
{
    [Fact]
    public void ItemWithNoneLeftOrUnlistedChangesNothing()
    {
        NewPet("Cat", "Green");
        // Zeroes inventory rows 2 and 4 so some uses meet an empty stock.
        Sql("UPDATE inventory SET item_count = @p0 WHERE inv_id IN (@p1, @p2)", 0, 2, 4);
        Sql("UPDATE PlayerInfo SET Hunger = @p0", "0.1");
        string screen = Play("load Saves", "PlayerInfGoTo 1", "UseItem Meat", "UseItem Red", "UseItem Bone");
        // An unchanged total shows that no use took any item.
        Assert.Equal("27", Sql("SELECT SUM(item_count) FROM inventory"));
        Assert.Contains("hunger: fill=0.1\n", screen);
        Assert.Contains("pet: sprite=Cat color=(21,192,23)", screen);
        Assert.Equal("Green", Sql("SELECT Color FROM PlayerInfo WHERE Player_id = @p0", 1));
    }

    [Fact]
    public void UnknownSpeciesShowsInvalidInMenusAndWtfOnTheMainScreenAndUnknownColourWhite()
    {
        Assert.Contains("preview: sprite=Invalid color=(255,255,255)", Play("load NewGame", "ChangeType Dragon", "ChangeColor Purple"));
        Play("CreatePet");
        Assert.Contains("slot 1: sprite=Invalid color=(255,255,255)", Play("load Saves"));
        Assert.Contains("pet: sprite=WTF color=(255,255,255)", Play("PlayerInfGoTo 1"));
    }

    [Fact]
    public void LazyPetGetsHungryTwoAndAHalfTimesAsFastAsThirsty()
    {
        NewPet("Cat", "Green", "Lazy");
        // Save writes the needs to the database before the queries below read them.
        Play("load Saves", "PlayerInfGoTo 1", "wait 10", "Save");
        // Each loss is one minus the stored value, so losses of 0.25 and 0.1 give a ratio of 2.5.
        double hunger = 1 - double.Parse(Sql("SELECT Hunger FROM PlayerInfo WHERE Player_id = @p0", 1), CultureInfo.InvariantCulture);
        double thirst = 1 - double.Parse(Sql("SELECT Thirst FROM PlayerInfo WHERE Player_id = @p0", 1), CultureInfo.InvariantCulture);
        Assert.InRange(hunger / thirst, 2.4, 2.6);
    }
}
