using System;
using System.Collections.Generic;
using System.Linq;
using Player;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The camp activities, each run from its entity's popup: cooking, crafting
    /// and forging (24), water supplies (25), the garden (26), the sheep pens (27), the hunting
    /// traps and the dryer (28).
    /// </summary>
    public class ActivitiesTests
    {
        #region Helpers

        // A new game from the main menu, with the quick start's supplies; the dynamic log's
        // animations are skipped (an option of the game), so that a day runs fast.
        private static void StartCamp(PlayerRun run)
        {
            run.NewGame();
            SettingsManager.Get().DLE_SkipAnims = true;
        }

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

        // Opens the entity's popup with its action menu: a click on the entity, then on the action.
        private static void Open(string id, string action = "CA_OpenCampEntityPopup_0")
        {
            Click(id + "/Colliders");
            Click("CActionsPopup/Actions/" + action);
            PlayerHost.Execute("wait 1");
        }

        private static void Click(string path)
        {
            PlayerHost.Execute("click " + path);
        }

        // The popup's close button, and the popup gone.
        private static void Close(string popup)
        {
            Click(popup + "/CloseBtn");
            PlayerHost.Execute("wait 1");
            Assert.False(Logic.Get().IsAnyPopupVisible);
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

        // Characters go to the entity's slots: a number key picks one up (its place in the side
        // bar), a click on a slot places it.
        private static void Assign(string entity, params string[] ids)
        {
            for (int i = 0; i < ids.Length; i++)
            {
                CharacterEntity character = CharactersManager.Get().GetCharacter(ids[i]);
                PlayerHost.Execute("key Alpha" + (CharactersManager.Get()._Characters.IndexOf(character) + 1));
                string slot = PlayerHost.PathOf(Entity(entity)._Slots[i].gameObject);
                Click(slot.Substring(slot.IndexOf('/') + 1));
                Assert.Equal(entity, character.CurrentSlot._OwnerEntity.name);
            }
        }

        // The HUD's advance button: each entity with characters runs its action; the popups the
        // day part opens are answered.
        private static void AdvanceTime(Action answer = null)
        {
            int timeOfDay = DayManager.Get()._TimeOfDay;
            Click("AdvanceTimeBtn");
            for (int i = 0; i < 600 && DayManager.Get()._AdvancingTime; i++)
            {
                if (answer != null)
                    answer();
                AnswerTheNight();
                PlayerHost.Execute("wait 0.2");
            }
            Assert.False(DayManager.Get()._AdvancingTime, "time still advances");
            Assert.Equal(timeOfDay + 1, DayManager.Get()._TimeOfDay);
        }

        // The night's popups as the player answers them: a dialogue's first choice, a ration of
        // potable water for each thirsty character as far as it goes, the sharing finished, the
        // rotten food and the weather seen.
        private static void AnswerTheNight()
        {
            Logic.PopupsRefs popups = Logic.Get().PopupsRef;
            if (popups.DialoguePopup._Visible)
                Click(popups.DialoguePopup.transform.Find("Responses/Grid").gameObject.activeSelf ? "DialoguePopup/Responses/Grid/Choice0" : "DialoguePopup/ClickArea");
            if (popups.ShareTheWaterPopup._Displayed && !popups.ShareTheWaterPopup.Tweener.enabled)
            {
                if (Water(E_WaterType.PotableWater) >= 1f && CharactersManager.Get()._Characters.Any(c => c._Thirst > 0))
                    PlayerHost.Execute("drag Stock/Potable ShareTheWaterPopup/AllocateToAll");
                Click("ShareTheWaterPopup/FinishButton");
            }
            if (popups.ShareTheFoodPopup._Displayed && !popups.ShareTheFoodPopup.Tweener.enabled)
                Click("ShareTheFoodPopup/FinishButton");
            if (popups.RottenFoodPopup._Displayed)
                Click("RottenFoodPopup/CloseButton");
            if (popups.WeatherPopup._Displayed && !popups.WeatherPopup.Tweener.enabled)
                Click("WeatherPopup/CloseButton");
        }

        // A day's end as the player plays it: everybody back to the shelter (Backspace), time
        // advancing to the evening, the end-day button, the night's popups, until the next morning.
        private static void Night()
        {
            int day = DayManager.Get()._DayNumber;
            PlayerHost.Execute("key Backspace");
            while (!DayManager.Get()._IsEvening)
                AdvanceTime();
            Click("EndDayBtn");
            for (int i = 0; i < 1200 && (DayManager.Get()._DayNumber == day || DayManager.Get()._AdvancingTime || Logic.Get().IsAnyPopupVisible); i++)
            {
                AnswerTheNight();
                PlayerHost.Execute("wait 0.2");
            }
            Assert.Equal(day + 1, DayManager.Get()._DayNumber);
            Assert.True(DayManager.Get()._IsMorning);
        }

        #endregion

        #region Cook a meal

        [Fact]
        public void TheCookingPopupQueuesARecipeAndTheCookTurnsItIntoMeals()
        {
            using (PlayerRun run = new PlayerRun())
            {
                StartCamp(run);
                Unlock("CookingPot");
                FireIntensityManager.Get().Value = 100;
                int meat = Items("Raw Meat");
                Give("Raw Meat", 2);
                Open("CookingPot");
                Assert.True(Logic.Get().PopupsRef.CookingPopup._Displayed);

                Click("CookingPopup/Recipes/RoastedMeat/AddBtn");
                Click("CookingPopup/Recipes/RoastedMeat/AddBtn");
                Assert.Equal(2, Cooking.Get().GetRecipeQuantity("Roasted Meat"));
                Assert.Equal(meat, Items("Raw Meat"));
                Assert.True(Shows("CookingPopup/Recipes/RoastedMeat/Quantity: 2"));
                Assert.True(Shows("CookingPopup/Recipes/RoastedMeat/AddBtn: disabled"));

                Click("CookingPopup/Recipes/RoastedMeat/RemoveBtn");
                Assert.Equal(1, Cooking.Get().GetRecipeQuantity("Roasted Meat"));
                Assert.Equal(meat + 1, Items("Raw Meat"));
                Close("CookingPopup");

                // The cook at the pot, time advancing: one roll a queued unit, a meal (maybe
                // tasty) or a crap meal, and the fire burnt; the seeded roll gives a plain meal.
                Assign("CookingPot", "Kari");
                int[] meals = { Items("Roasted Meat"), Items("Tasty Roasted Meat"), Items("Crap Meal") };
                AdvanceTime();
                Assert.Equal(new[] { meals[0] + 1, meals[1], meals[2] }, new[] { Items("Roasted Meat"), Items("Tasty Roasted Meat"), Items("Crap Meal") });
                Assert.Equal(0, Cooking.Get()._NbFoodToBeCooked);
                Assert.InRange(FireIntensityManager.Get().Value, 90f, 95f);
                Open("CookingPot");
                Assert.True(Shows("CookingPopup/Recipes/RoastedMeat/Quantity: 0"));
            }
        }

        [Fact]
        public void TheQueueNeedsTheIngredientsWaterAndFireAndIsGivenBackWhenNobodyCooks()
        {
            using (PlayerRun run = new PlayerRun())
            {
                StartCamp(run);
                Unlock("CookingPot");
                FireIntensityManager.Get().Value = 0;
                int vegetables = Items("Raw Vegetables");
                Give("Raw Vegetables", 1);
                Open("CookingPot");

                // No fire: nothing can be queued.
                Click("CookingPopup/Recipes/VegetableSoup/AddBtn");
                Assert.Equal(0, Cooking.Get()._NbFoodToBeCooked);

                FireIntensityManager.Get().Value = 100;
                Give("Raw Vegetables", 1);
                // The soup also takes non-potable water: the stock's is used up first.
                WaterSupplies.Get().AddToSupplies(E_WaterType.NonPotableWater, -Water(E_WaterType.NonPotableWater));
                Click("CookingPopup/Recipes/VegetableSoup/AddBtn");
                Assert.Equal(0, Cooking.Get()._NbFoodToBeCooked);
                WaterSupplies.Get().AddToSupplies(E_WaterType.NonPotableWater, 1f);
                Click("CookingPopup/Recipes/VegetableSoup/AddBtn");
                Assert.Equal(1, Cooking.Get().GetRecipeQuantity("Vegetable Soup"));
                Assert.Equal(vegetables + 1, Items("Raw Vegetables"));
                Assert.Equal(0.5f, Water(E_WaterType.NonPotableWater));
                Close("CookingPopup");

                // Time advances with nobody at the pot: the queue is undone, its ingredients given back.
                AdvanceTime();
                Assert.Equal(0, Cooking.Get()._NbFoodToBeCooked);
                Assert.Equal(vegetables + 2, Items("Raw Vegetables"));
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

        #region Craft camp upgrades and forge items

        [Fact]
        public void TheWorkshopCraftsTheChosenRecipeAndTheNewEntityAppearsWhenItIsFull()
        {
            using (PlayerRun run = new PlayerRun())
            {
                StartCamp(run);
                int wood = Items("Wood");
                int stone = Items("Stone");
                Give("Wood", 10);
                Give("Stone", 5);
                Open("Workshop", "CA_OpenCraftingPopup_0");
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
                Close("CraftingPopup");
                Assert.False(Logic.Get().PopupsRef.CraftingPopup._Displayed);

                // Craftsmen at the workshop, time advancing: the first step takes the materials.
                Assign("Workshop", "Eirik", "Moira");
                bool finished = false;
                Action answer = () =>
                {
                    if (Logic.Get().PopupsRef.CraftingFinishedPopup._Displayed && !finished)
                    {
                        finished = Shows("CraftingFinishedPopup/titleLbl: Craftable_Name_CookingPot");
                        Click("CraftingFinishedPopup/OkBtn");
                    }
                };
                AdvanceTime(answer);
                Assert.Equal(wood, Items("Wood"));
                Assert.Equal(stone, Items("Stone"));
                Assert.True(recipe.CurrentCraftValue > 0);
                Assert.False(recipe._CraftValueIsFull);

                // Full: the flag goes up, the finished craft's popup waits for the player, then the
                // new entity appears.
                AdvanceTime(answer);
                Assert.True(finished);
                Assert.True(GameFlags.Get().GetFlag("CAMP_ENTITY_CookingPot").value);
                Assert.True(Entity("CookingPot").gameObject.activeSelf);
                Assert.False(Entity("CookingPot")._WaitingToAppear);
                Assert.Null(Crafting.Get().CurrentlySelectedRecipe);
                Assert.True(recipe._IsAlreadyCrafted);
            }
        }

        [Fact]
        public void TheWorkshopTheCampStartsWithCraftsTheStudyThatUnlocksTheUpgrades()
        {
            using (PlayerRun run = new PlayerRun())
            {
                StartCamp(run);
                // Debug mode's F3 gives some of every item: the study's Ancient Knowledge, the
                // upgrade's wood and rope.
                run.TypeDebugPassphrase();
                run.Do("key F3", "key End");
                Action ok = () =>
                {
                    if (Logic.Get().PopupsRef.CraftingFinishedPopup._Displayed)
                        Click("CraftingFinishedPopup/OkBtn");
                };
                foreach (string id in new[] { "Recipe_Workshop_Study1", "Recipe_Workshop_Workshop2" })
                {
                    Open("Workshop", "CA_OpenCraftingPopup_0");
                    Click("CraftingPopup/Categories/Workshop");
                    // The workshop is built from the start: its own recipe is crafted already.
                    Assert.True(Shows("CraftingPopup/Recipes/Recipe_Workshop: disabled"));
                    Click("CraftingPopup/Recipes/" + id);
                    Click("CraftingPopup/selectBtn");
                    Close("CraftingPopup");
                    Assign("Workshop", "Eirik", "Moira");
                    AdvanceTime(ok);
                    AdvanceTime(ok);
                    Assert.True(DataCraftingRecipes.GetCraftingRecipe(id)._IsAlreadyCrafted);
                    Night();
                }
            }
        }

        [Fact]
        public void TheForgeForgesAnItemAgainAndAgain()
        {
            using (PlayerRun run = new PlayerRun())
            {
                StartCamp(run);
                Unlock("Forge");
                int hemp = Items("Hemp");
                int rope = Items("Rope");
                Give("Hemp", 15);
                Open("Forge", "CA_OpenForgingPopup_0");
                Assert.True(Logic.Get().PopupsRef.ForgePopup._Displayed);

                Click("ForgePopup/Categories/Material");
                Click("ForgePopup/Recipes/Recipe_Rope1");
                Click("ForgePopup/selectBtn");
                DataCraftingRecipe recipe = DataForgingRecipes.GetForgingRecipe("Recipe_Rope1");
                Assert.Same(recipe, Crafting.Get().CurrentlySelectedForgingRecipe);
                Close("ForgePopup");

                // A smith at the forge, time advancing: the hemp is taken, the forge fills and gives
                // the item, and starts over at 0, its recipe no longer selected.
                Assign("Forge", "Eirik");
                AdvanceTime();
                Assert.Equal(hemp, Items("Hemp"));
                Assert.Equal(rope + 5, Items("Rope"));
                Assert.Equal(0f, recipe.CurrentCraftValue);
                Assert.Null(Crafting.Get().CurrentlySelectedForgingRecipe);
            }
        }

        #endregion

        #region Manage water supplies

        [Fact]
        public void TheWaterSuppliesPopupPurifiesWaterAndTurnsFruitIntoWater()
        {
            using (PlayerRun run = new PlayerRun())
            {
                StartCamp(run);
                FireIntensityManager.Get().Value = 100;
                WaterSupplies.Get().AddToSupplies(E_WaterType.NonPotableWater, 2f);
                float nonPotable = Water(E_WaterType.NonPotableWater);
                float potable = Water(E_WaterType.PotableWater);
                int fruits = Items("Fresh Fruits");
                Give("Fresh Fruits", 1);
                Open("WaterSupplies", "CA_OpenWaterSupplies_0");
                Assert.True(Logic.Get().PopupsRef.WaterSuppliesPopup._Displayed);

                Click("WaterSuppliesPopup/PurifyBtn");
                Assert.Equal(nonPotable - 1f, Water(E_WaterType.NonPotableWater));
                Assert.Equal(potable + 0.5f, Water(E_WaterType.PotableWater));
                Assert.InRange(FireIntensityManager.Get().Value, 90f, 95f);
                Assert.True(Shows("WaterSuppliesPopup/PotableWater/ValueLbl: " + (potable + 0.5f).ToString("0.00", System.Globalization.CultureInfo.InvariantCulture)));

                Click("WaterSuppliesPopup/ConvertFruitsBtn");
                Assert.Equal(fruits, Items("Fresh Fruits"));
                Assert.Equal(potable + 0.75f, Water(E_WaterType.PotableWater));
                Assert.True(Shows("WaterSuppliesPopup/ConvertFruitsBtn: disabled"));
            }
        }

        #endregion

        #region Tend the garden

        [Fact]
        public void TheGardenIsPlowedPlantedHumidifiedGrowsEachNightAndIsHarvested()
        {
            using (PlayerRun run = new PlayerRun())
            {
                StartCamp(run);
                Unlock("Crops");
                int seeds = Items("Seeds");
                Give("Seeds", 10);
                WaterSupplies.Get().AddToSupplies(E_WaterType.NonPotableWater, 1f);
                // Drinking water for the nights the plant takes to grow.
                WaterSupplies.Get().AddToSupplies(E_WaterType.PotableWater, 10f);
                Open("Crops");
                GardenPopup garden = Logic.Get().PopupsRef.GardenPopup;
                Assert.True(garden._Displayed);
                GardenParcel parcel = garden._Parcels[0];
                // Only the first parcel is there before the garden's upgrades; nothing can be
                // planted before it is plowed.
                Assert.False(garden._Parcels[1].gameObject.activeSelf);
                Assert.False(Shows("GardenPopup/Parcel 1/PlantSeedHolder/Wheat"));
                Close("GardenPopup");

                // Gardeners at the crops, time advancing: tending plows the parcel first.
                Assign("Crops", "Blodeuwedd", "Eirik", "Kari", "Moira");
                AdvanceTime();
                Assert.InRange(parcel._SavedData.Plowing, 1f, 99f);
                AdvanceTime();
                Assert.Equal(100f, parcel._SavedData.Plowing);
                Open("Crops");

                Click("GardenPopup/Parcel 1/PlantSeedHolder/Wheat");
                PlayerHost.Execute("wait 2");
                Assert.Equal(seeds, Items("Seeds"));
                Assert.Equal((E_GardenSeed)0, parcel._SavedData.UsedSeed);

                float water = Water(E_WaterType.NonPotableWater);
                Click("GardenPopup/Parcel 1/HumidifyBtn");
                Assert.Equal(water - 1f, Water(E_WaterType.NonPotableWater));
                Assert.InRange(parcel._Humidity, 10f, 20f);
                PlayerHost.Execute("wait 1");
                Assert.True(Shows("GardenPopup/Parcel 1/humidityGauge/ValueLbl: " + Mathf.Floor(parcel._Humidity) + "%"));
                Close("GardenPopup");

                // Each night the plant grows; far from its best humidity it grows less. A rainy
                // night waters it.
                DayManager.Get()._WeatherManager.Weather = E_Weather.Rain;
                float humidity = parcel._Humidity;
                Night();
                Assert.InRange(parcel._Humidity, humidity + 5f, humidity + 10f);
                Assert.InRange(parcel._SavedData.Growth, 25f * 0.55f, 25f);
                while (parcel._SavedData.Growth < 80f)
                    Night();
                Open("Crops");
                Assert.True(Shows("GardenPopup/Parcel 1/HarvestInfos"));
                Close("GardenPopup");

                // Tending harvests it.
                int wheat = Items("Wheat");
                Assign("Crops", "Kari");
                AdvanceTime();
                Assert.True(Items("Wheat") > wheat);
                Assert.Equal(E_GardenSeed.None, parcel._SavedData.UsedSeed);
                Assert.Equal(0f, parcel._SavedData.Growth);
                Assert.True(parcel._SavedData.Plowing < 100f);
            }
        }

        #endregion

        #region Raise sheep in the pens

        [Fact]
        public void APenTakesASheepFedAndCaredForThatGrowsEachNightAndIsButchered()
        {
            using (PlayerRun run = new PlayerRun())
            {
                StartCamp(run);
                Unlock("Pens");
                int sheep = Items("Wild Sheep");
                int wheat = Items("Wheat");
                Give("Wild Sheep", 1);
                Give("Wheat", 1);
                WaterSupplies.Get().AddToSupplies(E_WaterType.NonPotableWater, 1f);
                Open("Pens");
                PensPopup pens = Logic.Get().PopupsRef.PensPopup;
                Assert.True(pens._Displayed);
                Pen pen = pens.GetComponentsInChildren<Pen>().First();

                Click("PensPopup/Pen 1/Pen/WithoutSheep/AddSheepBtn");
                Assert.Equal(sheep, Items("Wild Sheep"));
                Assert.False(pen._Empty);
                Assert.Equal(SheepAge.Newborn, pen.GetAge());
                float health = pen.SheepHealth;
                Assert.InRange(health, 30f, 50f);

                Click("PensPopup/AddFoodBtn");
                Assert.Equal(wheat, Items("Wheat"));
                Assert.Equal(1, pens._SavedData.FoodQuantity);
                Close("PensPopup");

                // A fed sheep gains health at night; its wool and milk grow, it gets older.
                Night();
                Assert.Equal(0, pens._SavedData.FoodQuantity);
                Assert.InRange(pen.SheepHealth, health + 5f, health + 10f);
                Assert.Equal(1f, pen._SavedData.SheepAge);
                Assert.InRange(pen._SavedData.SheepWool, 70f, 80f);

                // A carer at the pens, time advancing, heals it; unfed, it loses health the next night.
                health = pen.SheepHealth;
                Assign("Pens", "Kari");
                AdvanceTime();
                Assert.True(pen.SheepHealth > health);
                health = pen.SheepHealth;
                Night();
                Assert.InRange(pen.SheepHealth, health - 15f, health - 5f);

                int meat = Items("Raw Meat");
                Open("Pens");
                Click("PensPopup/Pen 1/Pen/WithSheep/ButcherBtn");
                Assert.True(Items("Raw Meat") > meat);
                Assert.True(pen._Empty);
            }
        }

        #endregion

        #region Collect from the hunting traps and the dryer

        [Fact]
        public void ATrapPlacedCatchesOrLosesItsBaitAtNightAndIsCollected()
        {
            using (PlayerRun run = new PlayerRun())
            {
                StartCamp(run);
                Unlock("Hunting");
                int traps = Items("Traps");
                int meat = Items("Raw Meat");
                Give("Traps", 1);
                Give("Raw Meat", 1);
                Open("Hunting");
                HuntingPopup hunting = Logic.Get().PopupsRef.HuntingPopup;
                Assert.True(hunting._Displayed);

                Click("HuntingPopup/PlaceTrapBtn");
                Assert.Equal(traps, Items("Traps"));
                Assert.Equal(meat, Items("Raw Meat"));
                Assert.Equal(new[] { E_HuntingTrapState.Waiting, E_HuntingTrapState.Empty }, hunting.GetTrapStates());
                Assert.True(Shows("HuntingPopup/Traps/Trap 1/iconSprt: Waiting"));
                Assert.True(Shows("HuntingPopup/PlaceTrapBtn: disabled"));
                Close("HuntingPopup");

                // Each night a waiting trap may catch an animal or lose its bait: the seeded draw of
                // the first night catches one.
                Night();
                Assert.Equal(E_HuntingTrapState.Food, hunting.GetTrapStates()[0]);
                Open("Hunting");
                Assert.True(Shows("HuntingPopup/Traps/Trap 1/iconSprt: Food"));

                // Collected, the catch gives meat, and this trap is sturdy enough to come back.
                Click("HuntingPopup/Traps/Trap 1");
                Assert.Equal(E_HuntingTrapState.Empty, hunting.GetTrapStates()[0]);
                Assert.Equal(meat + 3, Items("Raw Meat"));
                Assert.Equal(traps + 1, Items("Traps"));

                // With the shown traps set, Place trap spends nothing: the second trap, hidden until
                // its upgrade, takes none before it.
                Give("Traps", 3);
                Give("Raw Meat", 3);
                traps = Items("Traps");
                meat = Items("Raw Meat");
                for (int i = 0; i < 2; i++)
                    Click("HuntingPopup/PlaceTrapBtn");
                Assert.Equal(new[] { E_HuntingTrapState.Waiting, E_HuntingTrapState.Empty }, hunting.GetTrapStates());
                Assert.Equal(traps - 1, Items("Traps"));
                Close("HuntingPopup");
                Unlock("Hunting_Hunting2");
                Open("Hunting");
                for (int i = 0; i < 2; i++)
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
                StartCamp(run);
                Unlock("MeatDryer");
                int meat = Items("Raw Meat");
                int salt = Items("Salt");
                Give("Raw Meat", 2);
                Give("Salt", 4);
                Open("MeatDryer");
                DryerPopup dryer = Logic.Get().PopupsRef.DryerPopup;
                Assert.True(dryer._Displayed);
                // Fruits dry on the fruit racks only, which an upgrade adds.
                Assert.True(Shows("DryerPopup/DryFruitBtn: disabled"));

                Click("DryerPopup/DryMeatBtn");
                Assert.Equal(meat + 1, Items("Raw Meat"));
                Assert.Equal(salt, Items("Salt"));
                List<SavedData_DryerSlot> slots = dryer.GetDryerSlotsSavedData();
                Assert.Equal(E_DryerSlotState.Drying, slots[0].State);
                Assert.Equal("Raw Meat", slots[0].AssignedItemId);
                // Without salt, no more meat can dry.
                Assert.True(Shows("DryerPopup/DryMeatBtn: disabled"));
                Close("DryerPopup");

                Night();
                Assert.Equal(50f, dryer.GetDryerSlotsSavedData()[0].Dryness);
                Night();
                Assert.Equal(E_DryerSlotState.Dried, dryer.GetDryerSlotsSavedData()[0].State);
                Open("MeatDryer");
                Assert.True(Shows("DryerPopup/Slots/Slot 1/iconSprt: Dried"));

                int meals = Items("Dried Meal");
                Click("DryerPopup/Slots/Slot 1");
                Assert.Equal(meals + 1, Items("Dried Meal"));
                Assert.Equal(E_DryerSlotState.Empty, dryer.GetDryerSlotsSavedData()[0].State);
            }
        }

        #endregion
    }
}
