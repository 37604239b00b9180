/*
 * Static store for the whole game: PlayerPrefs key strings, tuning numbers, and the shop
 * catalogues of lines, characters and backgrounds. Init fills the three catalogues, and it must
 * run before anything that indexes characterItems, such as getSeedFaceSprite, GetSeedSpriteName or
 * SeedCollectionItem. Coins are an int saved under COIN, and owned characters are a 100-entry bool
 * array saved under HAVING_CHARACTERS through PlayerPrefsX; both writers save at once. Search adds
 * a Transform extension that walks the hierarchy.
 */
using UnityEngine;
using System.Collections.Generic;

public static class ReferenceBook
{
    /// <summary>
    /// Every field here is public static and not readonly, so any code can reassign these values at
    /// runtime.
    /// </summary>
    public static int MAX_LEVEL_NUMBER = 260;

    /// <summary>
    /// These strings are PlayerPrefs keys where they are used that way, as COIN, AD_FREE,
    /// USING_CHARACTER and HAVING_CHARACTERS are; renaming one orphans values already saved under
    /// the old string.
    /// </summary>
    public static string DAILY_MESSAGE_REGISTERED = "AVOCADO_DAILY_MESSAGE_REGISTERED";
    public static string DID_LEAVE_REVIEW = "AVOCADO_DID_LEAVE_REVIEW";

    public static string MAX_SOLVED_LEVEL = "AVOCADO_MAX_SOLVED_LEVEL";
    public static string SOLVING_TIME = "AVOCADO_SOLVING_TIME";

    public static string LAST_SHOWED_CHANLLENGE_NUM = "AVOCADO_LAST_SHOWED_CHANLLENGE_NUM";
    public static string LAST_CHALLENGE_SHOW_DATE = "AVOCADO_LAST_CHALLENGE_SHOW_DATE";

    public static string COIN = "AVOCADO_COIN"; // Currency

    public static string USING_LINE = "AVOCADO_LINE";
    /// <summary>
    /// Holds an index into characterItems; SeedCollectionItem writes myNum here, and a missing key
    /// reads as 0, the first character.
    /// </summary>
    public static string USING_CHARACTER = "AVOCADO_CHARACTER"; 
    public static string USING_BG = "AVOCADO_BG";
    /// <summary>
    /// The three catalogues stay empty until Init calls SetItemKit.
    /// </summary>
    public static List<Item> lineItems = new List<Item>();
    public static List<Item> characterItems = new List<Item>();
    public static List<Item> bgItems = new List<Item>();
    /// <summary>
    /// Color32 converts implicitly to a Color, so each channel becomes byte/255; red 128 becomes
    /// about 0.502.
    /// </summary>
    public static Color obstacle_color = new Color32(128, 82, 37, 255);

    /// <summary>
    /// HAVING_CHARACTERS is read and written as a bool array of length 100, indexed by character
    /// number.
    /// </summary>
    public static string HAVING_LINES = "AVOCADO_HAVING_LINES";
    public static string HAVING_CHARACTERS = "AVOCADO_HAVING_CHARACTERS";
    public static string HAVING_BG = "AVOCADO_HAVING_BG";

    public static string STAR_RECORD = "AVOCADO_STAR_RECORD"; // 각 레벨당 3성 여부

    public static string LAST_DAILY_REWARD_TIME = "AVOCADO_LAST_DAILY_REWARD_TIME";
    public static string LAST_DAILY_REWARD_NUM = "AVOCADO_LAST_DAILY_REWARD_NUM";

    /// <summary>
    /// AD_FREE is read by isAdFree as an int, where any positive value means ad-free.
    /// </summary>
    public static string AD_FREE = "AD_FREE";

    public static string GROWING_TIMES = "POT_GROWING_TIMES";

    public static string DID_SEE_POT_POPUP = "AVOCADO_DID_SEE_POT_POPUP";

    public static string FREE_TRY_RECORD = "AVOCADO_FREE_TRY_RECORD";
    public static string GROWING_DATA_NAME = "GrowingAvocadoData";

    public static string DAILY_MISSION_DATA = "AVOCADO_DAILY_MISSION_DATA";
    public static string DAILY_MISSION_DAYS = "AVOCADO_DAILY_MISSION_DAYS";
    public static string RANDOM_SEED_ENDTIME = "AVOCADO_RANDOM_SEED_ENDTIME";

    /// <summary>
    /// Character indices the random seed wheel never offers.
    /// </summary>
    public static List<int> nonRandomSeedTarget = new List<int>();
    /// <summary>
    /// Eleven level numbers in ascending order.
    /// </summary>
    public static List<int> rewardLevels = new List<int> { 8, 15, 66, 89, 98, 128, 136, 153, 165, 186, 208 };

    public static int TILT_PRICE = 10;

    /// <summary>
    /// A missing AD_FREE key reads as 0, so the default is false; 1 or any larger value gives true.
    /// </summary>
    public static bool isAdFree
    {
        get
        {
            return (PlayerPrefs.GetInt(AD_FREE, 0) > 0);
        }
    }
    /// <summary>
    /// Reads PlayerPrefs on each access with no caching, so the value always reflects the latest
    /// UpdateCoinRecord; a missing key gives 0.
    /// </summary>
    public static int CoinInt
    {
        get
        {
            return PlayerPrefs.GetInt(COIN, 0);
        }
    }
    /// <summary>
    /// The same stored value as text, for example 150 becomes "150".
    /// </summary>
    public static string CoinString
    {
        get
        {
            return PlayerPrefs.GetInt(COIN, 0).ToString();
        }
    }

    /// <summary>
    /// Safe to call more than once, because SetItemKit clears each list before it refills it.
    /// </summary>
    public static void Init()
    {
        SetItemKit();
    }

    static void SetItemKit()
    {
        // Clearing first makes a repeat call rebuild the list instead of appending duplicates.
        lineItems.Clear();
        // Arguments in order: sprite name, shown name, price, on sale, number, gold pot, seed
        // level; every line item passes number 0.
        lineItems.Add(new Item("basic_Line", "Basic", 0, true, 0, false, SEED_LEVEL.BASIC));
        lineItems.Add(new Item("sharpPencil_Line", "Sharp pencil", 50, true, 0, false, SEED_LEVEL.BASIC));
        lineItems.Add(new Item("crayon_Line", "Crayon", 100, true, 0, false, SEED_LEVEL.BASIC));
        lineItems.Add(new Item("highlighter_Line", "Highlighter", 100, true, 0, false, SEED_LEVEL.BASIC));
        lineItems.Add(new Item("brush_Line", "Brush", 200, true, 0, false, SEED_LEVEL.BASIC));
        lineItems.Add(new Item("rainbow_Line", "Rainbow", 300, true, 0, false, SEED_LEVEL.BASIC));

        characterItems.Clear();
        // characterItems.Count is read before Add, so each character's item_num equals its list
        // index: "seed_" gets 0, "seed_cap_" 1, and so on up to 39 for the last of the 40 entries.
        // Saved USING_CHARACTER values and HAVING_CHARACTERS slots use these indices, so inserting
        // or reordering entries makes saved data point at different characters, and more than 100
        // entries would overrun the 100-slot array.
        characterItems.Add(new Item("seed_", "Avo", 0, true, characterItems.Count, false, SEED_LEVEL.BASIC));
        characterItems.Add(new Item("seed_cap_", "Baby Avo", 50, true, characterItems.Count, false, SEED_LEVEL.BASIC));
        characterItems.Add(new Item("seed_Fedora_", "Gentle Avo", 50, true, characterItems.Count, false, SEED_LEVEL.BASIC));
        characterItems.Add(new Item("seed_cowboy_", "Western Avo", 50, true, characterItems.Count, false, SEED_LEVEL.BASIC));
        characterItems.Add(new Item("seed_smile_", "Smile Avo", 100, true, characterItems.Count, false, SEED_LEVEL.BASIC));

        characterItems.Add(new Item("seed_sunglass_", "Jackson", 150, true, characterItems.Count, false, SEED_LEVEL.BLONZE));
        characterItems.Add(new Item("seed_mustache_", "Mr.Primgles", 170, true, characterItems.Count, false, SEED_LEVEL.BLONZE));
        characterItems.Add(new Item("seed_Monroe_", "Marilyn", 170, true, characterItems.Count, false, SEED_LEVEL.BLONZE));
        characterItems.Add(new Item("seed_pinkidol_", "Niel", 190, true, characterItems.Count, false, SEED_LEVEL.BLONZE));
        characterItems.Add(new Item("seed_cat_", "Elizabeth", 200, true, characterItems.Count, false, SEED_LEVEL.BLONZE));        
        characterItems.Add(new Item("seed_chicken_", "William", 200, true, characterItems.Count, false, SEED_LEVEL.BLONZE));
        characterItems.Add(new Item("seed_racoon_", "Lucas", 200, true, characterItems.Count, false, SEED_LEVEL.BLONZE));

        characterItems.Add(new Item("seed_boss_", "Boss", 300, true, characterItems.Count, false, SEED_LEVEL.SILVER));
        characterItems.Add(new Item("seed_kim_", "Mr.Kim", 300, true, characterItems.Count, false, SEED_LEVEL.SILVER));

        // From here on every character has price 0 and isOnSale false, so SeedCollectionItem
        // offers no buy button for it and shows it blank unless it is already owned.
        characterItems.Add(new Item("seed_drunk_", "Dizzy Avo", 0, false, characterItems.Count, false, SEED_LEVEL.SILVER));

        // The entries passing true for isGoldPot here are exactly those with SEED_LEVEL.GOLD.
        characterItems.Add(new Item("seed_Dracula_", "Luke", 0, false, characterItems.Count, true, SEED_LEVEL.GOLD));

        characterItems.Add(new Item("seed_gold_", "Golden Avo", 0, false, characterItems.Count, false, SEED_LEVEL.SILVER));
        characterItems.Add(new Item("seed_heart_", "Avo-in-Love", 0, false, characterItems.Count, false, SEED_LEVEL.SILVER));
        characterItems.Add(new Item("seed_leaf_", "Grown-up Avo", 0, false, characterItems.Count, false, SEED_LEVEL.SILVER));
        characterItems.Add(new Item("seed_lip_", "Charming Avo", 0, false, characterItems.Count, false, SEED_LEVEL.SILVER));

        characterItems.Add(new Item("seed_girl_", "Charlotte", 0, false, characterItems.Count, true, SEED_LEVEL.GOLD));
        characterItems.Add(new Item("seed_pig_", "Peppa", 0, false, characterItems.Count, true, SEED_LEVEL.GOLD));
        characterItems.Add(new Item("seed_Rudolph_", "Rudolp", 0, false, characterItems.Count, true, SEED_LEVEL.GOLD));
        characterItems.Add(new Item("seed_snake_", "Allen", 0, false, characterItems.Count, true, SEED_LEVEL.GOLD));

        characterItems.Add(new Item("seed_mask_", "Weak Avo", 0, false, characterItems.Count, false, SEED_LEVEL.SILVER));
        characterItems.Add(new Item("seed_pink_", "Pinky Avo", 0, false, characterItems.Count, false, SEED_LEVEL.SILVER));
        characterItems.Add(new Item("seed_purple_", "Violet Avo", 0, false, characterItems.Count, false, SEED_LEVEL.SILVER));
        characterItems.Add(new Item("seed_sleep_", "Sleepy Avo", 0, false, characterItems.Count, false, SEED_LEVEL.SILVER));

        characterItems.Add(new Item("seed_lion_", "Simba", 0, false, characterItems.Count, true, SEED_LEVEL.GOLD));
        characterItems.Add(new Item("seed_bear_", "Kuma", 0, false, characterItems.Count, true, SEED_LEVEL.GOLD));
        characterItems.Add(new Item("seed_duck_", "George", 0, false, characterItems.Count, true, SEED_LEVEL.GOLD));
        characterItems.Add(new Item("seed_owl_", "Vincent", 0, false, characterItems.Count, true, SEED_LEVEL.GOLD));

        characterItems.Add(new Item("seed_nerd_", "Nerdy Avo", 0, false, characterItems.Count, false, SEED_LEVEL.SILVER));
        characterItems.Add(new Item("seed_flower_", "Ribbon Avo", 0, false, characterItems.Count, false, SEED_LEVEL.SILVER));
        characterItems.Add(new Item("seed_party_", "Party Avo", 0, false, characterItems.Count, false, SEED_LEVEL.SILVER));
        characterItems.Add(new Item("seed_beret_", "Artist Avo", 0, false, characterItems.Count, false, SEED_LEVEL.SILVER));

        characterItems.Add(new Item("seed_panda_", "Manshu", 0, false, characterItems.Count, true, SEED_LEVEL.GOLD));
        characterItems.Add(new Item("seed_avata_", "Avotar", 0, false, characterItems.Count, true, SEED_LEVEL.GOLD));
        characterItems.Add(new Item("seed_mummy_", "Nicole", 0, false, characterItems.Count, true, SEED_LEVEL.GOLD));
        characterItems.Add(new Item("seed_shorthair_", "Monica", 0, false, characterItems.Count, true, SEED_LEVEL.GOLD));

        bgItems.Clear();
        // Background items, like line items, all pass number 0.
        bgItems.Add(new Item("bg_store_01", "Blue Sky", 0, true, 0, false, SEED_LEVEL.BASIC));
        bgItems.Add(new Item("bg_store_02", "Purple Sky", 50, true, 0, false, SEED_LEVEL.BASIC));
        bgItems.Add(new Item("bg_store_03", "Sudden Shower", 100, true, 0, false, SEED_LEVEL.BASIC));
        bgItems.Add(new Item("bg_store_04", "Evening-glow", 100, true, 0, false, SEED_LEVEL.BASIC));
        bgItems.Add(new Item("bg_store_05", "Mid-night", 200, true, 0, false, SEED_LEVEL.BASIC));
        bgItems.Add(new Item("bg_store_06", "Galaxy", 300, true, 0, false, SEED_LEVEL.BASIC));
    }

    /// <summary>
    /// Reads the stored total, adds or subtracts, and saves at once; the result is not clamped, so
    /// 30 coins minus 50 is stored as -20, and callers such as BuySeed check the balance first.
    /// </summary>
    public static void UpdateCoinRecord(int howManyCoins, bool isMinus = false)
    {
        int tempCoin = PlayerPrefs.GetInt(COIN, 0);

        if (isMinus)
            tempCoin -= howManyCoins;
        else
            tempCoin += howManyCoins;

        PlayerPrefs.SetInt(COIN, tempCoin);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Sets, or with isRemove clears, one character's flag in HAVING_CHARACTERS and saves at once.
    /// </summary>
    public static void UpdateHavingSeedRecord(int index, bool isRemove = false)
    {
        // An index outside the returned array throws IndexOutOfRangeException before anything is
        // written.
        bool[] havingSeeds = PlayerPrefsX.GetBoolArray(HAVING_CHARACTERS, false, 100);
        havingSeeds[index] = !isRemove;

        PlayerPrefsX.SetBoolArray(HAVING_CHARACTERS, havingSeeds);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Depth-first, pre-order search that checks the transform itself first and returns the first
    /// match, or null if there is none. Children are tried in GetChild order, so a match deep under
    /// child 0 wins over a direct child 1 of the same name.
    /// </summary>
    public static Transform Search(this Transform target, string name)
    {
        if (target.name == name)
            return target;

        for (int i = 0; i < target.childCount; ++i)
        {
            var result = target.GetChild(i).Search(name);

            if (result != null)
                return result;
        }

        return null;
    }


    /// <summary>
    /// Builds a Resources path such as "GamePlay/SeedFace/seed_cap_idle" for index 1 with the
    /// default suffix; the as-cast yields null if nothing is found there or the asset is not a
    /// Sprite.
    /// </summary>
    public static Sprite getSeedFaceSprite(int index, string endString = "idle")
    {
        return Resources.Load("GamePlay/SeedFace/" + characterItems[index].item_name + endString, typeof(Sprite)) as Sprite;
    }

    /// <summary>
    /// Sprite name of a character's face: its item_name plus a suffix, e.g. "seed_cap_idle".
    /// </summary>
    public static string GetSeedSpriteName(int index, string endString)
    {
        return characterItems[index].item_name + endString;
    }
}

/// <summary>
/// Plain catalogue entry; only name, shown name and price are required, and the rest default to on
/// sale, number 0, not gold pot and BASIC.
/// </summary>
public class Item
{
    public string item_name;
    public string item_showing_name;
    public int item_price;
    public bool item_isOnSale;
    public int item_num;
    public bool item_isGoldPot;
    public SEED_LEVEL seed_level;
    public Item(string name, string showingName, int price, bool isOnSale = true, int num = 0, bool isGoldPot = false, SEED_LEVEL seedLevel = SEED_LEVEL.BASIC)
    {
        item_name = name;
        item_showing_name = showingName;
        item_price = price;
        item_isOnSale = isOnSale;
        item_num = num;
        item_isGoldPot = isGoldPot;
        seed_level = seedLevel;
    }
}
