/*
 * Tests for the Persistence component, which fills the static currentProfiles when it is added to
 * a GameObject. One test saves a fresh profile with an added item and reloads it through a second
 * component. The other writes a profile file directly and checks that a mismatched check value
 * makes loading yield a reset profile.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;

public class PersistenceTests : GameTest
{
    [Fact]
    public void NewProfileIsSavedAndLoadedBack()
    {
        new GameObject("Persistence").AddComponent<Persistence>();
        Character user = Persistence.currentProfiles.user;
        Assert.Equal(1, user.levelUnloked);
        Assert.Equal(500, user.coins);
        Assert.Equal(new[] { (int)GUNTYPE.LASER_GUN }, user.availableGuns);

        user.availableItems.Add(new KeyValuePair<int, int>((int)ITEMTYPE.MINE_ITEM, 2));
        Persistence.Save();
        // Replaces the static profiles with a fresh Game, so the values asserted next are the ones
        // the second component loads.
        Persistence.currentProfiles = new Game();
        new GameObject("Persistence").AddComponent<Persistence>();

        user = Persistence.currentProfiles.user;
        Assert.Equal(500, user.coins);
        Assert.Equal(new[] { (int)GUNTYPE.LASER_GUN }, user.availableGuns);
        Assert.Equal(new KeyValuePair<int, int>((int)ITEMTYPE.MINE_ITEM, 2), Assert.Single(user.availableItems));
    }

    [Fact]
    public void SaveWhoseCheckValueNoLongerMatchesLoadsReset()
    {
        Game edited = new Game();
        edited.user.name = "Ana";
        edited.user.levelUnloked = 4;
        edited.user.coins = 9999;
        edited.user.continueItems = 3;
        edited.user.availableGuns.Add((int)GUNTYPE.ROKET_GUN);
        edited.user.availableItems.Add(new KeyValuePair<int, int>((int)ITEMTYPE.PULSE_ITEM, 5));
        edited.user.highScores.Add(new KeyValuePair<string, KeyValuePair<int, int>>("Ana", new KeyValuePair<int, int>(1, 900)));
        // An arbitrary check value that does not match the other fields, so loading rejects the
        // edited data.
        edited.user.h = 12345;
        // Serializes the Game straight into the save file that Persistence reads, bypassing Save.
        using (FileStream file = File.Create(Path.Combine(SaveDir, "savedGames.gd")))
        {
            new BinaryFormatter().Serialize(file, edited);
        }

        new GameObject("Persistence").AddComponent<Persistence>();

        Character user = Persistence.currentProfiles.user;
        Assert.Equal(string.Empty, user.name);
        Assert.Equal(1, user.levelUnloked);
        Assert.Equal(0, user.coins);
        Assert.Equal(0, user.continueItems);
        // The reset differs from a fresh profile: coins are 0 here rather than 500, while the
        // laser gun stays.
        Assert.Equal(new[] { (int)GUNTYPE.LASER_GUN }, user.availableGuns);
        Assert.Empty(user.availableItems);
        Assert.Empty(user.highScores);
    }
}
