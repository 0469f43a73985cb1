/*
 * Converts the game's static state (Hero stats and equipment, task progress and skills) to and
 * from an encrypted JSON string kept in PlayerPrefs under the key "save". SaveGame builds the JSON
 * with SimpleJSON, encrypts it through CryptoHelper and stores it. LoadGame reads that string or a
 * supplied one, decrypts and parses it, and writes the fields back into Hero, Task and Skill.
 * SaveEquip and LoadEquip share one key set, so a field added to one must be added to the other.
 * The save time passed to SaveGame comes back as LoadGame's return value.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using SimpleJSON;
using UnityEngine;

public static class SaveLoad
{
    /// <summary>
    /// Stats are cast to int before storing, while ID, QualityID, Name and Type go in as they are.
    /// </summary>
    private static JSONObject SaveEquip(Equip equip)
    {
        return new JSONObject()
        {
            ["ID"] = equip.ID,
            ["QualityID"] = equip.QualityID,
            ["Level"] = (int)equip.Level,
            ["Name"] = equip.Name,
            ["Type"] = equip.Type,
            ["AtkSpace"] = (int)equip.AtkSpace,
            ["AtkMin"] = (int)equip.AtkMin,
            ["AtkMax"] = (int)equip.AtkMax,
            ["Crit"] = (int)equip.Crit,
            ["Magic"] = (int)equip.Magic,
            ["Def"] = (int)equip.Def,
            ["HP"] = (int)equip.HP,
            ["AddCrit"] = (int)equip.AddCrit,
            ["CritValue"] = (int)equip.CritValue,
            ["Hit"] = (int)equip.Hit,
            ["Dodge"] = (int)equip.Dodge,
            ["AtkSpeed"] = (int)equip.AtkSpeed,
            ["Str"] = (int)equip.Str,
            ["Agi"] = (int)equip.Agi,
            ["Int"] = (int)equip.Int,
            ["Vit"] = (int)equip.Vit,
            ["Price"] = (int)equip.Price,
        };
    }

    /// <summary>
    /// Arguments follow the Equip constructor order. Each uses SimpleJSON's implicit conversion
    /// except Type, which is read as an int and cast to EquipType.
    /// </summary>
    private static Equip LoadEquip(JSONNode json)
    {
        return new Equip(json["ID"]
            , json["QualityID"]
            , json["Level"]
            , json["Name"]
            , (EquipType)json["Type"].AsInt
            , json["AtkSpace"]
            , json["AtkMin"]
            , json["AtkMax"]
            , json["Crit"]
            , json["Magic"]
            , json["Def"]
            , json["HP"]
            , json["AddCrit"]
            , json["CritValue"]
            , json["Hit"]
            , json["Dodge"]
            , json["AtkSpeed"]
            , json["Str"]
            , json["Agi"]
            , json["Int"]
            , json["Vit"]
            , json["Price"]);
    }

    public static void SaveGame(long saveTime)
    {
        JSONObject jsonObject = new JSONObject();
        jsonObject["Name"] = Hero.mName;
        jsonObject["Level"] = (int)Hero.mLevel;
        jsonObject["Rebrith"] = (int)Hero.mRebrith;
        jsonObject["Endless"] = (int)Hero.mEndless;
        jsonObject["Exp"] = (int)Hero.Exp;
        jsonObject["Money"] = (int)Hero.mMoney;
        jsonObject["ActifactPoint"] = (int)Hero.mActifactPoint;
        jsonObject["Map"] = (int)Hero.mMap;
        jsonObject["MapLevel"] = (int)Hero.mMapLevel;
        jsonObject["MapMax"] = (int)Hero.mMapMax;
        jsonObject["MapMaxLevel"] = (int)Hero.mMapMaxLevel;
        jsonObject["Str"] = (int)Hero.mStr;
        jsonObject["Agi"] = (int)Hero.mAgi;
        jsonObject["Vit"] = (int)Hero.mVit;
        jsonObject["Int"] = (int)Hero.mInt;
        jsonObject["Point"] = (int)Hero.mPoint;
        // Indexing a missing key on a SimpleJSON object creates the array on first assignment, so
        // these loops build arrays in place.
        for (int i = 0; i < Hero.mTrainLevels.Length; i++)
        {
            jsonObject["Train"][i] = (int)Hero.mTrainLevels[i];
        }
        for (int i = 0; i < Hero.mArtifactLevels.Length; i++)
        {
            jsonObject["Artifact"][i] = (int)Hero.mArtifactLevels[i];
        }
        for (int i = 0; i < Hero.mSellSettings.Length; i++)
        {
            jsonObject["SellSetting"][i] = Hero.mSellSettings[i];
        }
        int length = 0;
        // Only occupied slots are written, and each entry keeps its slot index as "id"; e.g.
        // filled slots 0 and 3 become entries 0 and 1 with ids 0 and 3.
        for (int i = 0; i < Hero.mWearEquips.Length; i++)
        {
            if (Hero.mWearEquips[i] != null)
            {
                jsonObject["WearEquips"][length] = SaveEquip(Hero.mWearEquips[i]);
                jsonObject["WearEquips"][length]["id"] = i;
                length++;
            }
        }
        length = 0;
        // One entry per achievement key, pairing it with its progress from Task.GetNum.
        foreach (int key in AchievementData.mAchievements.Keys)
        {
            jsonObject["Task"][length]["id"] = key;
            jsonObject["Task"][length]["num"] = Task.GetNum(key);
            length++;
        }
        for (int i = 0; i < Hero.mShopEquips.Length; i++)
        {
            jsonObject["ShopEquips"][i] = SaveEquip(Hero.mShopEquips[i]);
        }
        for (int i = 0; i < Hero.mEquips.Count; i++)
        {
            jsonObject["Equips"][i] = SaveEquip(Hero.mEquips[i]);
        }
        for (int i = 0; i < Skill.mMain.Length; i++)
        {
            jsonObject["MainSkill"][i] = Skill.mMain[i];
        }
        for (int i = 0; i < Skill.mVice.Length; i++)
        {
            jsonObject["ViceSkill"][i] = Skill.mVice[i];
        }
        length = 0;
        // The skill dictionary is stored as a list of id/count pairs, which LoadGame adds back
        // into the cleared dictionary.
        foreach (int key in Skill.mSkills.Keys)
        {
            jsonObject["AllSkill"][length]["id"] = key;
            jsonObject["AllSkill"][length]["count"] = Skill.mSkills[key];
            length++;
        }
        jsonObject["Version"] = Version.VersionNumber;
        jsonObject["SaveTime"] = saveTime;

        // The stored text is Base64 of the encrypted JSON, the same form LoadGame accepts as an
        // import string.
        PlayerPrefs.SetString("save", CryptoHelper.Encrypt(jsonObject.ToString()));
    }

    /// <summary>
    /// 返回存档时间
    /// </summary>
    /// <param name="save"></param>
    /// <returns></returns>
    public static long LoadGame(string save = null)
    {
        // Returns 0 for a new game, -1 when decrypting or parsing throws, and otherwise the stored
        // SaveTime.
        if (save == null)
        {
            save = PlayerPrefs.GetString("save");
        }
        // A missing or empty save starts a new hero on map 1 and fills each shop slot with a newly
        // generated equip.
        if (string.IsNullOrEmpty(save))
        {
            Hero.mName = "勇者";
            Hero.mLevel = 1;
            Hero.Exp = 0;
            Hero.mRebrith = 0;
            Hero.mEndless = 0;
            Hero.mMoney = 0;
            Hero.mActifactPoint = 0;
            Hero.mMap = 1;
            Hero.mMapLevel = 1;
            Hero.mMapMax = 1;
            Hero.mMapMaxLevel = 1;
            Hero.mStr = 0;
            Hero.mAgi = 0;
            Hero.mVit = 0;
            Hero.mInt = 0;
            Hero.mPoint = 0;
            for (int i = 0; i < Hero.mShopEquips.Length; i++)
            {
                Hero.mShopEquips[i] = new Equip(EquipData.GetEquip(), 1, 100);
            }
            Hero.HP = Hero.GetHPMax();
            return 0;
        }

        JSONNode jsonObject = null;
        // A failure here shows a tip and returns -1 before any Hero field changes, so the current
        // state survives a bad import.
        try
        {
            save = CryptoHelper.Decrypt(save);
            jsonObject = JSON.Parse(save);
        }
        catch
        {
            Tips.Show("导入存档失败，请先复制存档");
            return -1;
        }
        Hero.mName = jsonObject["Name"];
        Hero.mLevel = jsonObject["Level"].AsInt;
        Hero.mEndless = jsonObject["Endless"].AsInt;
        Hero.mRebrith = jsonObject["Rebrith"].AsInt;
        Hero.Exp = jsonObject["Exp"].AsInt;
        Hero.mMoney = jsonObject["Money"].AsInt;
        Hero.mActifactPoint = jsonObject["ActifactPoint"].AsInt;
        Hero.mMap = jsonObject["Map"].AsInt;
        Hero.mMapLevel = jsonObject["MapLevel"].AsInt;
        Hero.mMapMax = jsonObject["MapMax"].AsInt;
        Hero.mMapMaxLevel = jsonObject["MapMaxLevel"].AsInt;
        Hero.mStr = jsonObject["Str"].AsInt;
        Hero.mAgi = jsonObject["Agi"].AsInt;
        Hero.mVit = jsonObject["Vit"].AsInt;
        Hero.mInt = jsonObject["Int"].AsInt;
        Hero.mPoint = jsonObject["Point"].AsInt;
        for (int i = 0; i < Hero.mTrainLevels.Length; i++)
        {
            Hero.mTrainLevels[i] = jsonObject["Train"][i].AsInt;
        }
        for (int i = 0; i < Hero.mArtifactLevels.Length; i++)
        {
            Hero.mArtifactLevels[i] = jsonObject["Artifact"][i].AsInt;
        }
        for (int i = 0; i < Hero.mSellSettings.Length; i++)
        {
            Hero.mSellSettings[i] = jsonObject["SellSetting"][i];
        }
        // Task progress, worn equips, inventory and the skill dictionary are cleared first, while
        // shop and skill slots are overwritten index by index.
        Task.Clear();
        for (int i = 0; i < jsonObject["Task"].Count; i++)
        {
            Task.SetTask(jsonObject["Task"][i]["id"], jsonObject["Task"][i]["num"]);
        }
        System.Array.Clear(Hero.mWearEquips, 0, Hero.mWearEquips.Length);
        for (int i = 0; i < jsonObject["WearEquips"].Count; i++)
        {
            Equip equip = LoadEquip(jsonObject["WearEquips"][i]);
            // The saved "id" puts each equip back in its own slot, and slots without an entry stay
            // null after the clear.
            Hero.mWearEquips[jsonObject["WearEquips"][i]["id"].AsInt] = equip;
        }
        Hero.mEquips.Clear();
        for (int i = 0; i < jsonObject["Equips"].Count; i++)
        {
            Equip equip = LoadEquip(jsonObject["Equips"][i]);
            Hero.mEquips.Add(equip);
        }
        for (int i = 0; i < jsonObject["ShopEquips"].Count; i++)
        {
            Equip equip = LoadEquip(jsonObject["ShopEquips"][i]);
            Hero.mShopEquips[i] = equip;
        }
        for (int i = 0; i < jsonObject["MainSkill"].Count; i++)
        {
            Skill.mMain[i] = jsonObject["MainSkill"][i];
        }
        for (int i = 0; i < jsonObject["ViceSkill"].Count; i++)
        {
            Skill.mVice[i] = jsonObject["ViceSkill"][i];
        }
        Skill.mSkills.Clear();
        for (int i = 0; i < jsonObject["AllSkill"].Count; i++)
        {
            Skill.mSkills.Add(jsonObject["AllSkill"][i]["id"], jsonObject["AllSkill"][i]["count"]);
        }
        // HP is not part of the save, so it is refilled to the maximum computed from the loaded
        // state.
        Hero.HP = Hero.GetHPMax();
        // A save written after a failed time fetch returns 0 here, so Start grants no offline
        // reward.
        return jsonObject["SaveTime"].AsLong;
    }
}
