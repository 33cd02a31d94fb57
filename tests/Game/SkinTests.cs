/*
 * Checks the character and item skin managers directly: every chosen skin is saved and restored by
 * Initialize, the backdrop follows the character's group, and unlocks persist without the shop tab
 * having been shown.
 */
using System;
using System.Linq;
using Game.Skins;
using UnityEngine;
using Xunit;

namespace Game.Tests.Game
{
    public class SkinTests : GameTest
    {
        [Fact]
        public void EverySkinIsSavedUnderItsIndexAndRestoredByInitialize()
        {
            Launch();
            var characters = CharacterSkinManager.Instance;
            foreach (CharacterSkinId id in Enum.GetValues(typeof(CharacterSkinId)))
            {
                characters.ChangeSkin(id);
                // Overwrites the in-memory choice with a different skin so Initialize must read
                // the saved one back.
                characters.CurrentSkinId = id == CharacterSkinId.DEFAULT ? CharacterSkinId.WITCH : CharacterSkinId.DEFAULT;
                characters.Initialize();
                Assert.Equal(id, characters.CurrentSkinId);
            }
            var items = ItemSkinManager.Instance;
            // Undefined is not a wearable skin and is skipped.
            foreach (ItemSkinId id in Enum.GetValues(typeof(ItemSkinId)).Cast<ItemSkinId>().Where(i => i != ItemSkinId.Undefined))
            {
                items.ChangeSkin(id);
                items.CurrentSkinId = ItemSkinId.Undefined;
                items.Initialize();
                Assert.Equal(id, items.CurrentSkinId);
            }
        }

        [Fact]
        public void TheBackdropFollowsTheCharactersGroup()
        {
            Launch();

            CharacterSkinManager.Instance.ChangeSkin(CharacterSkinId.DRACULA);
            // Dracula shows only the Halloween backdrop of the three.
            Assert.Equal(new[] { false, true, false }, new[] { "Default", "Halloween", "Christmas" }.Select(b => Shown("Backgrounds/" + b)));
            CharacterSkinManager.Instance.ChangeSkin(CharacterSkinId.SANTA_CLAUS);
            Assert.True(Shown("Backgrounds/Christmas"));
            Assert.False(Shown("Backgrounds/Halloween"));
            Host.Advance(2);
            Assert.True(Shown("Dracula(Clone)"));
            Assert.True(Shown("SantaClaus(Clone)"));

            Restart();
            // The last character chosen and its backdrop come back after restart.
            Assert.Equal(CharacterSkinId.SANTA_CLAUS, CharacterSkinManager.Instance.CurrentSkinId);
            Assert.True(Shown("Backgrounds/Christmas"));
        }

        [Fact]
        public void SkinsUnlockWithoutTheirShopTabHavingBeenShown()
        {
            Launch();

            CharacterSkinManager.Instance.UnlockSkin(CharacterSkinId.WITCH);
            ItemSkinManager.Instance.UnlockSkin(ItemSkinId.DUMBBELL1);
            ItemSkinManager.Instance.UnlockSkin(ItemSkinId.PLANET);

            Assert.True(CharacterSkinManager.Instance.IsSkinUnlocked(CharacterSkinId.WITCH));
            Assert.True(ItemSkinManager.Instance.IsSkinUnlocked(ItemSkinId.PLANET));
            // Unlocking Planet leaves UFO locked.
            Assert.False(ItemSkinManager.Instance.IsSkinUnlocked(ItemSkinId.UFO));
            Restart();
            // Unlocks are saved and survive a restart.
            Assert.True(CharacterSkinManager.Instance.IsSkinUnlocked(CharacterSkinId.WITCH));
        }
    }
}
