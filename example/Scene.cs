// Does the part of the Unity player that the scene file did: creates the objects the scripts expect,
// from the scripts' own public fields, hooks what the scene hooked and registers the prefabs.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scene
{
    /// <summary>
    /// Builds the canvas with Boot, Tips and Popup and everything they reach; Boot asks timeUrl for the
    /// time. The scripts start on the first frame.
    /// </summary>
    public static Boot Build(string timeUrl)
    {
        GameObject canvas = new GameObject("Canvas");
        canvas.AddComponent<CanvasScaler>();
        Boot boot = canvas.AddComponent<Boot>();
        Tips tips = canvas.AddComponent<Tips>();
        Popup popup = canvas.AddComponent<Popup>();
        Fill(boot);
        Fill(tips);
        Fill(popup);
        boot.mTimeUrl = timeUrl;

        Under(tips.mGameObject, tips.mText);
        Under(popup.mGameObject, popup.mText, popup.mOneButtonGO, popup.mTwoButtonGO);
        Under(popup.mOneButtonGO, popup.mOneButton);
        Under(popup.mTwoButtonGO, popup.mTwoYesButton, popup.mTwoNoButton);
        MainInfo info = boot.mMainLayer.mMainInfo;
        for (int i = 0; i < info.mObjectMonsters.Length; i++)
        {
            Under(info.mObjectMonsters[i], info.mImageMonstersHP[i], info.mTextMonstersHP[i], info.mTextMonstersName[i]);
        }
        Under(info.mObjectPet, info.mImagePetHP, info.mTextPetHP, info.mImagePetMP, info.mTextPetMP, info.mImagePetExp, info.mTextPetExp, info.mTextPetName);

        foreach (GameObject obj in All(canvas))
        {
            if (obj.GetComponent<EquipWearInfo>() != null || obj.GetComponent<EquipBagInfo>() != null || obj.GetComponent<SkillInfo>() != null)
            {
                obj.SetActive(false);
            }
        }
        foreach (FieldInfo field in typeof(Boot).GetFields())
        {
            if (field.GetValue(boot) is MonoBehaviour layer && layer != boot.mMainLayer)
            {
                layer.gameObject.SetActive(false);
            }
        }

        SettingLayer setting = boot.mSettingLayer;
        for (int i = 0; i < setting.mToggles.Length; i++)
        {
            int index = i;
            setting.mToggles[i].onValueChanged.AddListener(isOn => setting.ToggleValueChange(index));
        }

        Prefab<EquipOffInfo>("Prefab/Equip/EquipOffInfo");
        Prefab<SkillOffInfo>("Prefab/Skill/SkillOffInfo");
        Prefab<SkillOffInfo>("Prefab/Skill/SkillOffInfo2");
        Prefab<AchievementInfo>("Prefab/Achievement/AchievementInfo1");
        Prefab<AchievementInfo>("Prefab/Achievement/AchievementInfo2");
        return boot;
    }

    /// <summary>
    /// Gives each empty public field of type GameObject, a component or an array of them a child named
    /// after the field (array elements field[i]) carrying that type, filled the same way.
    /// </summary>
    static void Fill(Component component)
    {
        foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            Type type = field.FieldType;
            if (type.IsArray && field.GetValue(component) is Array array)
            {
                for (int i = 0; i < array.Length; i++)
                {
                    if (array.GetValue(i) == null)
                    {
                        array.SetValue(Create(component, field.Name + "[" + i + "]", type.GetElementType()), i);
                    }
                }
            }
            else if (field.GetValue(component) == null)
            {
                field.SetValue(component, Create(component, field.Name, type));
            }
        }
    }

    static object Create(Component owner, string name, Type type)
    {
        if (type != typeof(GameObject) && !typeof(Component).IsAssignableFrom(type))
        {
            return null;
        }
        GameObject child = new GameObject(name);
        child.transform.SetParent(owner.transform);
        if (type == typeof(GameObject))
        {
            return child;
        }
        Component component = child.GetComponent<Transform>();
        if (type != typeof(Transform) && type != typeof(RectTransform))
        {
            component = child.AddComponent(type);
            Fill(component);
        }
        return component;
    }

    static void Under(GameObject parent, params object[] children)
    {
        foreach (object child in children)
        {
            GameObject obj = child as GameObject ?? ((Component)child).gameObject;
            obj.transform.SetParent(parent.transform);
        }
    }

    static void Prefab<T>(string path) where T : Component
    {
        GameObject prefab = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
        prefab.SetActive(false);
        Fill(prefab.AddComponent<T>());
        Resources.RegisterPrefab(path, prefab);
        prefab.SetActive(true);
    }

    /// <summary>
    /// The object and all below it, active or not.
    /// </summary>
    public static IEnumerable<GameObject> All(GameObject root)
    {
        yield return root;
        for (int i = 0; i < root.transform.childCount; i++)
        {
            foreach (GameObject obj in All(root.transform.GetChild(i).gameObject))
            {
                yield return obj;
            }
        }
    }

    /// <summary>
    /// Names from below the root joined by '/'; a child whose name its siblings share goes by its
    /// number.
    /// </summary>
    public static string PathOf(GameObject obj)
    {
        string path = null;
        for (Transform t = obj.transform; t.parent != null; t = t.parent)
        {
            Transform parent = t.parent;
            int index = 0;
            int same = 0;
            for (int i = 0; i < parent.childCount; i++)
            {
                if (parent.GetChild(i) == t)
                {
                    index = i;
                }
                if (parent.GetChild(i).gameObject.name == t.gameObject.name)
                {
                    same++;
                }
            }
            string part = same > 1 ? index.ToString() : t.gameObject.name;
            path = path == null ? part : part + "/" + path;
        }
        return path;
    }

    /// <summary>
    /// The object at a path below the scene's first root, or null; a number is the n-th child.
    /// </summary>
    public static GameObject Find(string path)
    {
        Transform current = Engine.Roots[0].transform;
        foreach (string part in path.Split('/'))
        {
            Transform next = null;
            if (int.TryParse(part, out int index))
            {
                next = index >= 0 && index < current.childCount ? current.GetChild(index) : null;
            }
            else
            {
                for (int i = 0; i < current.childCount && next == null; i++)
                {
                    if (current.GetChild(i).gameObject.name == part)
                    {
                        next = current.GetChild(i);
                    }
                }
            }
            if (next == null)
            {
                return null;
            }
            current = next;
        }
        return current.gameObject;
    }
}
