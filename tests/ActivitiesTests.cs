using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Player;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Issue 8: the camp activities, each run from its entity's popup: cooking (job 23), crafting
    /// and forging (24), water supplies (25), the garden (26), the sheep pens (27), the hunting
    /// traps and the dryer (28).
    /// </summary>
    public class ActivitiesTests
    {
        #region Helpers

        private static CampEntity Entity(string id)
        {
            return Logic.Get().GetCampEntity(id);
        }

        // The entity is built: its CAMP_ENTITY_ flag goes up, as a finished craft sets it.
        private static CampEntity Unlock(string id)
        {
            CActionEffect.SetFlag("CAMP_ENTITY_" + id, true);
            PlayerHost.Execute("wait 0.5");
            return Entity(id);
        }

        // Opens the entity's popup through its action, the way its action menu runs it.
        private static void Open(string id)
        {
            Entity(id).GetActions().Single().GoToNextStep();
            PlayerHost.Execute("wait 1");
        }

        private static void Click(string path)
        {
            PlayerHost.Execute("click " + path);
        }

        private static int Items(string id)
        {
            return Inventory.Get().GetItemQuantity(id);
        }

        private static void Give(string id, int quantity)
        {
            Inventory.Get().AddItem(id, quantity);
        }

        private static float Water(E_WaterType type)
        {
            return WaterSupplies.Get().GetSupplies(type).Value;
        }

        private static bool Shows(string text)
        {
            return PlayerHost.Show().Contains(text);
        }

        // Runs a coroutine of the game on Logic, as the game does, until it ends; the player
        // answers the popups it waits for.
        private static void Run(IEnumerator routine, Action answer = null)
        {
            bool done = false;
            Logic.Get().StartCoroutine(Then(routine, () => done = true));
            for (int i = 0; i < 120 && !done; i++)
            {
                PlayerHost.Execute("wait 0.5");
                if (answer != null)
                    answer();
                // The night's rotten food popup waits for the player.
                if (Logic.Get().PopupsRef.RottenFoodPopup._Displayed)
                    Click("RottenFoodPopup/CloseButton");
            }
            Assert.True(done, "the coroutine did not end");
        }

        private static IEnumerator Then(IEnumerator routine, Action onEnd)
        {
            yield return routine;
            onEnd();
        }

        // The night's effects on the camp and the next morning, through DayManager's own steps
        // (the night's other steps wait for the player's answers).
        private static void Night()
        {
            int day = DayManager.Get()._DayNumber;
            DayManager.Get().Load(day, 3);
            Run((IEnumerator)DayManagerMethod("ApplyNightEffects").Invoke(DayManager.Get(), new object[] { Entity("NightFireCamp") }));
            DayManagerMethod("PrepareCampForDay").Invoke(DayManager.Get(), null);
            PlayerHost.Execute("wait 1");
            Assert.Equal(day + 1, DayManager.Get()._DayNumber);
            Assert.True(DayManager.Get()._IsMorning);
        }

        private static MethodInfo DayManagerMethod(string name)
        {
            return typeof(DayManager).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic);
        }

        // The entity's action at execution, as time advancing runs it, for these characters.
        private static void Execute(string entity, params string[] actors)
        {
            Execute(entity, null, actors);
        }

        private static void Execute(string entity, Action answer, params string[] actors)
        {
            List<CharacterEntity> characters = actors.Select(id => CharactersManager.Get().GetCharacter(id)).ToList();
            Run(Entity(entity)._Action.Execute(characters), answer);
        }

        // Sets a serialized field of a component, as its scene data would.
        private static void SetField(object target, string name, object value)
        {
            target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
        }

        #endregion

        #region Job 23: cook a meal

        [Fact]
        public void TheCookingPopupQueuesARecipeAndTheCookTurnsItIntoMeals()
        {
            using (PlayerRun run = new PlayerRun())
            {
                run.NewGame(intro: true);
                Unlock("CookingPot");
                FireIntensityManager.Get().Value = 100;
                Give("Raw Meat", 2);
                Open("CookingPot");
                Assert.True(Logic.Get().PopupsRef.CookingPopup._Displayed);

                Click("CookingPopup/Recipes/RoastedMeat/AddBtn");
                Click("CookingPopup/Recipes/RoastedMeat/AddBtn");
                Assert.Equal(2, Cooking.Get().GetRecipeQuantity("Roasted Meat"));
                Assert.Equal(0, Items("Raw Meat"));
                Assert.True(Shows("CookingPopup/Recipes/RoastedMeat/Quantity: 2"));
                Assert.True(Shows("CookingPopup/Recipes/RoastedMeat/AddBtn: disabled"));

                Click("CookingPopup/Recipes/RoastedMeat/RemoveBtn");
                Assert.Equal(1, Cooking.Get().GetRecipeQuantity("Roasted Meat"));
                Assert.Equal(1, Items("Raw Meat"));

                // The cook: one roll a queued unit, a meal (maybe tasty) or a crap meal, and fire burnt.
                Execute("CookingPot", "Kari");
                Assert.Equal(1, Items("Roasted Meat") + Items("Tasty Roasted Meat") + Items("Crap Meal"));
                Assert.Equal(0, Cooking.Get()._NbFoodToBeCooked);
                Assert.InRange(FireIntensityManager.Get().Value, 90f, 95f);
                Assert.True(Shows("CookingPopup/Recipes/RoastedMeat/Quantity: 0"));
            }
        }

        [Fact]
        public void TheQueueNeedsTheIngredientsWaterAndFireAndIsGivenBackWhenNobodyCooks()
        {
            using (PlayerRun run = new PlayerRun())
            {
                run.NewGame(intro: true);
                Unlock("CookingPot");
                Give("Raw Vegetables", 1);
                Open("CookingPot");

                // No fire: nothing can be queued.
                Click("CookingPopup/Recipes/VegetableSoup/AddBtn");
                Assert.Equal(0, Cooking.Get()._NbFoodToBeCooked);

                FireIntensityManager.Get().Value = 100;
                Give("Raw Vegetables", 1);
                // The soup also takes non-potable water.
                Click("CookingPopup/Recipes/VegetableSoup/AddBtn");
                Assert.Equal(0, Cooking.Get()._NbFoodToBeCooked);
                WaterSupplies.Get().AddToSupplies(E_WaterType.NonPotableWater, 1f);
                Click("CookingPopup/Recipes/VegetableSoup/AddBtn");
                Assert.Equal(1, Cooking.Get().GetRecipeQuantity("Vegetable Soup"));
                Assert.Equal(1, Items("Raw Vegetables"));
                Assert.Equal(0.5f, Water(E_WaterType.NonPotableWater));

                // Time advances with nobody at the pot: the queue is undone, its ingredients given back.
                DayManager.Get()._OnAdvanceTime.Invoke(true);
                Assert.Equal(0, Cooking.Get()._NbFoodToBeCooked);
                Assert.Equal(2, Items("Raw Vegetables"));
                Assert.Equal(1f, Water(E_WaterType.NonPotableWater));
            }
        }

        [Fact]
        public void TheFireLitFromTheWaterFirePopupLetsTheCookingPotQueueMeals()
        {
            using (PlayerRun run = new PlayerRun())
            {
                // The quick start's supplies: wood and a tinder.
                run.NewGame();
                Assert.True(run.RunUntil(() => !Logic.Get().IsAnyPopupVisible, 30));
                Unlock("CookingPot");
                Give("Raw Meat", 1);
                Open("CookingPot");
                Assert.True(Shows("CookingPopup/Recipes/RoastedMeat/AddBtn: disabled"));
                Click("CookingPopup/CloseBtn");

                // The fire is out: the popup offers to light it, then to feed it.
                Click("WaterFireBtn");
                PlayerHost.Execute("wait 1");
                Assert.True(Shows("WaterSuppliesPopup/Fire/ValueLbl: 0%"));
                Click("WaterSuppliesPopup/LightFire/LightFireBtn");
                Assert.Equal(100f, FireIntensityManager.Get().Value);
                Assert.Equal(10, Items("Wood"));
                Assert.Equal(0, Items("Tinder"));
                Assert.True(Shows("WaterSuppliesPopup/Fire/ValueLbl: 100%"));
                Assert.False(Shows("LightFireBtn"));
                Assert.True(Shows("WaterSuppliesPopup/FeedFire/FeedFireBtn\n"));
                Click("WaterSuppliesPopup/CloseBtn");

                Open("CookingPot");
                Assert.False(Shows("CookingPopup/Recipes/RoastedMeat/AddBtn: disabled"));
            }
        }

        #endregion

        #region Job 24: craft camp upgrades and forge items

        [Fact]
        public void TheWorkshopCraftsTheChosenRecipeAndTheNewEntityAppearsWhenItIsFull()
        {
            using (PlayerRun run = new PlayerRun())
            {
                run.NewGame(intro: true);
                Give("Wood", 10);
                Give("Stone", 5);
                Open("Workshop");
                Assert.True(Logic.Get().PopupsRef.CraftingPopup._Displayed);

                Click("CraftingPopup/Categories/CookingPot");
                Click("CraftingPopup/Recipes/Recipe_CookingPot");
                Click("CraftingPopup/selectBtn");
                DataCraftingRecipe recipe = DataCraftingRecipes.GetCraftingRecipe("Recipe_CookingPot");
                Assert.Same(recipe, Crafting.Get().CurrentlySelectedRecipe);
                Assert.True(Shows("CraftingPopup/CurrentRecipe/progressLbl: 0/75"));
                // A recipe whose upgrade isn't unlocked can't be chosen; the choice can be undone.
                Assert.True(Shows("CraftingPopup/Recipes/Recipe_CookingPot_CookingPot2: disabled"));
                Click("CraftingPopup/cancelBtn");
                Assert.Null(Crafting.Get().CurrentlySelectedRecipe);
                Click("CraftingPopup/selectBtn");
                Assert.Same(recipe, Crafting.Get().CurrentlySelectedRecipe);
                Click("CraftingPopup/CloseBtn");
                Assert.False(Logic.Get().PopupsRef.CraftingPopup._Displayed);

                // The workshop's action at execution: the first step takes the materials.
                Execute("Workshop", "Eirik");
                Assert.Equal(0, Items("Wood"));
                Assert.Equal(0, Items("Stone"));
                Assert.True(recipe.CurrentCraftValue > 0);

                // Full: the flag goes up, the finished craft's popup waits for the player, then the
                // new entity appears.
                bool finished = false;
                Action answer = () =>
                {
                    if (Logic.Get().PopupsRef.CraftingFinishedPopup._Displayed && !finished)
                    {
                        finished = Shows("CraftingFinishedPopup/titleLbl: Craftable_Name_CookingPot");
                        Click("CraftingFinishedPopup/OkBtn");
                    }
                };
                for (int i = 0; i < 5 && !recipe._CraftValueIsFull; i++)
                    Execute("Workshop", answer, "Eirik");
                Assert.True(finished);
                Assert.True(GameFlags.Get().GetFlag("CAMP_ENTITY_CookingPot").value);
                Assert.True(Entity("CookingPot").gameObject.activeSelf);
                Assert.False(Entity("CookingPot")._WaitingToAppear);
                Assert.Null(Crafting.Get().CurrentlySelectedRecipe);
                Assert.True(recipe._IsAlreadyCrafted);
            }
        }

        [Fact]
        public void TheForgeForgesAnItemAgainAndAgain()
        {
            using (PlayerRun run = new PlayerRun())
            {
                run.NewGame(intro: true);
                Unlock("Forge");
                Give("Hemp", 15);
                Open("Forge");
                Assert.True(Logic.Get().PopupsRef.ForgePopup._Displayed);

                Click("ForgePopup/Categories/Material");
                Click("ForgePopup/Recipes/Recipe_Rope1");
                Click("ForgePopup/selectBtn");
                DataCraftingRecipe recipe = DataForgingRecipes.GetForgingRecipe("Recipe_Rope1");
                Assert.Same(recipe, Crafting.Get().CurrentlySelectedForgingRecipe);

                // A full forge gives the item and starts over at 0, its recipe no longer selected.
                CActionEffect.AddToCraft(recipe, 10);
                Assert.Equal(0, Items("Hemp"));
                CActionEffect.AddToCraft(recipe, 30);
                Assert.Equal(5, Items("Rope"));
                Assert.Equal(0f, recipe.CurrentCraftValue);
                Assert.Null(Crafting.Get().CurrentlySelectedForgingRecipe);
            }
        }

        #endregion

        #region Job 25: manage water supplies

        [Fact]
        public void TheWaterSuppliesPopupPurifiesWaterAndTurnsFruitIntoWater()
        {
            using (PlayerRun run = new PlayerRun())
            {
                run.NewGame(intro: true);
                FireIntensityManager.Get().Value = 100;
                WaterSupplies.Get().AddToSupplies(E_WaterType.NonPotableWater, 2f);
                Give("Fresh Fruits", 1);
                Open("WaterSupplies");
                Assert.True(Logic.Get().PopupsRef.WaterSuppliesPopup._Displayed);

                Click("WaterSuppliesPopup/PurifyBtn");
                Assert.Equal(1f, Water(E_WaterType.NonPotableWater));
                Assert.Equal(0.5f, Water(E_WaterType.PotableWater));
                Assert.InRange(FireIntensityManager.Get().Value, 90f, 95f);
                Assert.True(Shows("WaterSuppliesPopup/PotableWater/ValueLbl: 0.50"));

                Click("WaterSuppliesPopup/ConvertFruitsBtn");
                Assert.Equal(0, Items("Fresh Fruits"));
                Assert.Equal(0.75f, Water(E_WaterType.PotableWater));
                Assert.True(Shows("WaterSuppliesPopup/ConvertFruitsBtn: disabled"));
            }
        }

        #endregion

        #region Job 26: tend the garden

        [Fact]
        public void TheGardenIsPlowedPlantedHumidifiedGrowsEachNightAndIsHarvested()
        {
            using (PlayerRun run = new PlayerRun())
            {
                run.NewGame(intro: true);
                Unlock("Crops");
                Give("Seeds", 10);
                WaterSupplies.Get().AddToSupplies(E_WaterType.NonPotableWater, 1f);
                Open("Crops");
                GardenPopup garden = Logic.Get().PopupsRef.GardenPopup;
                Assert.True(garden._Displayed);
                GardenParcel parcel = garden._Parcels[0];
                // Only the first parcel is there before the garden's upgrades; nothing can be
                // planted before it is plowed.
                Assert.False(garden._Parcels[1].gameObject.activeSelf);
                Assert.False(Shows("GardenPopup/Parcel 1/PlantSeedHolder/Wheat"));

                // Tending plows the parcel first.
                while (parcel._SavedData.Plowing < 100f)
                    CActionEffect.TendToGarden(1f);
                Click("GardenPopup/CloseBtn");
                Open("Crops");

                Click("GardenPopup/Parcel 1/PlantSeedHolder/Wheat");
                PlayerHost.Execute("wait 2");
                Assert.Equal(0, Items("Seeds"));
                Assert.Equal((E_GardenSeed)0, parcel._SavedData.UsedSeed);

                Click("GardenPopup/Parcel 1/HumidifyBtn");
                Assert.Equal(0f, Water(E_WaterType.NonPotableWater));
                Assert.InRange(parcel._Humidity, 10f, 20f);
                PlayerHost.Execute("wait 1");
                Assert.True(Shows("GardenPopup/Parcel 1/humidityGauge/ValueLbl: " + Mathf.Floor(parcel._Humidity) + "%"));

                // Each night the plant grows; far from its best humidity it grows less. A rainy
                // night waters it.
                DayManager.Get()._WeatherManager.Weather = E_Weather.Rain;
                float humidity = parcel._Humidity;
                Night();
                Assert.InRange(parcel._Humidity, humidity + 5f, humidity + 10f);
                Assert.InRange(parcel._SavedData.Growth, 25f * 0.55f, 25f);
                while (parcel._SavedData.Growth < 80f)
                    Night();
                garden.Hide();
                Open("Crops");
                Assert.True(Shows("GardenPopup/Parcel 1/HarvestInfos"));

                CActionEffect.TendToGarden(1f);
                Assert.True(Items("Wheat") > 0);
                Assert.Equal(E_GardenSeed.None, parcel._SavedData.UsedSeed);
                Assert.Equal(0f, parcel._SavedData.Growth);
                Assert.True(parcel._SavedData.Plowing < 100f);
            }
        }

        #endregion

        #region Job 27: raise sheep in the pens

        [Fact]
        public void APenTakesASheepFedAndCaredForThatGrowsEachNightAndIsButchered()
        {
            using (PlayerRun run = new PlayerRun())
            {
                run.NewGame(intro: true);
                Unlock("Pens");
                Give("Wild Sheep", 1);
                Give("Wheat", 1);
                WaterSupplies.Get().AddToSupplies(E_WaterType.NonPotableWater, 1f);
                Open("Pens");
                PensPopup pens = Logic.Get().PopupsRef.PensPopup;
                Assert.True(pens._Displayed);
                Pen pen = pens.GetComponentsInChildren<Pen>().First();

                Click("PensPopup/Pen 1/Pen/WithoutSheep/AddSheepBtn");
                Assert.Equal(0, Items("Wild Sheep"));
                Assert.False(pen._Empty);
                Assert.Equal(SheepAge.Newborn, pen.GetAge());
                float health = pen.SheepHealth;
                Assert.InRange(health, 30f, 50f);

                Click("PensPopup/AddFoodBtn");
                Assert.Equal(0, Items("Wheat"));
                Assert.Equal(1, pens._SavedData.FoodQuantity);

                // A fed sheep gains health at night; its wool and milk grow, it gets older.
                Night();
                Assert.Equal(0, pens._SavedData.FoodQuantity);
                Assert.InRange(pen.SheepHealth, health + 5f, health + 10f);
                Assert.Equal(1f, pen._SavedData.SheepAge);
                Assert.InRange(pen._SavedData.SheepWool, 70f, 80f);

                // Caring heals it; unfed, it loses health the next night.
                health = pen.SheepHealth;
                CActionEffect.CareForTheSheeps(1f);
                Assert.True(pen.SheepHealth > health);
                health = pen.SheepHealth;
                Night();
                Assert.InRange(pen.SheepHealth, health - 15f, health - 5f);

                pens.Hide();
                Open("Pens");
                Click("PensPopup/Pen 1/Pen/WithSheep/ButcherBtn");
                Assert.True(Items("Raw Meat") > 0);
                Assert.True(pen._Empty);
            }
        }

        #endregion

        #region Job 28: collect from the hunting traps and the dryer

        [Fact]
        public void ATrapPlacedCatchesOrLosesItsBaitAtNightAndIsCollected()
        {
            using (PlayerRun run = new PlayerRun())
            {
                run.NewGame(intro: true);
                Unlock("Hunting");
                Give("Traps", 1);
                Give("Raw Meat", 1);
                Open("Hunting");
                HuntingPopup hunting = Logic.Get().PopupsRef.HuntingPopup;
                Assert.True(hunting._Displayed);

                Click("HuntingPopup/PlaceTrapBtn");
                Assert.Equal(0, Items("Traps"));
                Assert.Equal(0, Items("Raw Meat"));
                Assert.Equal(new[] { E_HuntingTrapState.Waiting, E_HuntingTrapState.Empty }, hunting.GetTrapStates());
                Assert.True(Shows("HuntingPopup/Traps/Trap 1/iconSprt: Waiting"));
                Assert.True(Shows("HuntingPopup/PlaceTrapBtn: disabled"));

                // Each night a waiting trap may catch an animal or lose its bait.
                for (int i = 0; i < 30 && hunting.GetTrapStates()[0] == E_HuntingTrapState.Waiting; i++)
                    Night();
                E_HuntingTrapState state = hunting.GetTrapStates()[0];
                Assert.Contains(state, new[] { E_HuntingTrapState.Food, E_HuntingTrapState.Stolen });
                Assert.True(Shows("HuntingPopup/Traps/Trap 1/iconSprt: " + state));

                Click("HuntingPopup/Traps/Trap 1");
                Assert.Equal(E_HuntingTrapState.Empty, hunting.GetTrapStates()[0]);
                if (state == E_HuntingTrapState.Food)
                    Assert.InRange(Items("Raw Meat"), 3, 5);
                else
                    Assert.Equal(0, Items("Raw Meat"));
                Assert.InRange(Items("Traps"), 0, 1);

                // With both traps set, Place trap spends nothing.
                Unlock("Hunting_Hunting2");
                Give("Traps", 3);
                Give("Raw Meat", 3);
                int traps = Items("Traps"), meat = Items("Raw Meat");
                for (int i = 0; i < 3; i++)
                    Click("HuntingPopup/PlaceTrapBtn");
                Assert.Equal(new[] { E_HuntingTrapState.Waiting, E_HuntingTrapState.Waiting }, hunting.GetTrapStates());
                Assert.True(Shows("HuntingPopup/PlaceTrapBtn: disabled"));
                Assert.Equal(traps - 2, Items("Traps"));
                Assert.Equal(meat - 2, Items("Raw Meat"));
            }
        }

        [Fact]
        public void TheDryerDriesFoodOverTheNightsAndCollectsItDriedRottenOrStolen()
        {
            using (PlayerRun run = new PlayerRun())
            {
                run.NewGame(intro: true);
                Unlock("MeatDryer");
                Give("Raw Meat", 2);
                Give("Salt", 4);
                Open("MeatDryer");
                DryerPopup dryer = Logic.Get().PopupsRef.DryerPopup;
                Assert.True(dryer._Displayed);
                // Fruits dry on the fruit racks only, which an upgrade adds.
                Assert.True(Shows("DryerPopup/DryFruitBtn: disabled"));

                Click("DryerPopup/DryMeatBtn");
                Assert.Equal(1, Items("Raw Meat"));
                Assert.Equal(0, Items("Salt"));
                List<SavedData_DryerSlot> slots = dryer.GetDryerSlotsSavedData();
                Assert.Equal(E_DryerSlotState.Drying, slots[0].State);
                Assert.Equal("Raw Meat", slots[0].AssignedItemId);
                // Without salt, no more meat can dry.
                Assert.True(Shows("DryerPopup/DryMeatBtn: disabled"));

                Night();
                Assert.Equal(50f, dryer.GetDryerSlotsSavedData()[0].Dryness);
                Night();
                Assert.Equal(E_DryerSlotState.Dried, dryer.GetDryerSlotsSavedData()[0].State);
                Assert.True(Shows("DryerPopup/Slots/Slot 1/iconSprt: Dried"));

                Click("DryerPopup/Slots/Slot 1");
                Assert.Equal(1, Items("Dried Meal"));
                Assert.Equal(E_DryerSlotState.Empty, dryer.GetDryerSlotsSavedData()[0].State);

                // A night that certainly rots the food, then one that certainly steals it.
                SetField(dryer, "_weatherDryingEffects", new DryerPopup.WeatherDryingEffect[0]);
                SetField(dryer, "_defaultRotProbability", 100f);
                Give("Raw Meat", 1);
                Give("Salt", 4);
                Click("DryerPopup/DryMeatBtn");
                Night();
                Assert.Equal(E_DryerSlotState.Rotten, dryer.GetDryerSlotsSavedData()[0].State);
                int rotten = Items("Rotten Food");
                Click("DryerPopup/Slots/Slot 1");
                Assert.Equal(rotten + 1, Items("Rotten Food"));

                SetField(dryer, "_stolenProbability", 100f);
                Give("Raw Meat", 1);
                Give("Salt", 4);
                Click("DryerPopup/DryMeatBtn");
                Night();
                Assert.Equal(E_DryerSlotState.Stolen, dryer.GetDryerSlotsSavedData()[0].State);
                rotten = Items("Rotten Food");
                Click("DryerPopup/Slots/Slot 1");
                Assert.Equal(E_DryerSlotState.Empty, dryer.GetDryerSlotsSavedData()[0].State);
                Assert.Equal(rotten, Items("Rotten Food"));
                Assert.Equal(1, Items("Dried Meal"));
            }
        }

        #endregion
    }
}
