/*
 * Static store of UI strings per locale, read from an XML asset, plus helpers that write a
 * looked-up string into a tk2dTextMesh and pick the font for the locale. ResolveLocale sets LOCALE
 * from the device language. LoadTexts then derives the NON_DEFAULT, CN, JP and KR flags from it
 * and fills the tables, so the two must run in that order and before any GetText or SetText call.
 * Every SetText, SetTextForChild, ReplaceText and ReplaceLabelToText variant ends in the
 * four-argument tk2dTextMesh SetText, which looks up the id through GetText.
 */
using UnityEngine;
using System.Collections.Generic;

using System.Xml;

public class LocaleManager
{
    /// <summary>
    /// The outer key is a locale code (en, jp, cn or kr) and the inner key is a text id. It stays
    /// null until LoadTexts runs.
    /// </summary>
    private static Dictionary<string, Dictionary<string, string>> texts;
    /// <summary>
    /// These initial values hold only until LoadTexts recomputes NON_DEFAULT from LOCALE.
    /// ComboManager reads NON_DEFAULT to choose between localized and built-in text.
    /// </summary>
    public static bool NON_DEFAULT = true;
    public static string LOCALE = "cn";


    public static bool CN;
    public static bool JP;
    public static bool KR;
    /// <summary>
    /// Any language other than Chinese, Japanese or Korean falls back to en.
    /// </summary>
    public static void ResolveLocale()
    {
        SystemLanguage lang = Application.systemLanguage;
        Debug.Log("RESOLVED LANGUAGE: " + lang);
        if (lang == SystemLanguage.Chinese)
        {
            LOCALE = "cn";
        }
        else if (lang == SystemLanguage.Japanese)
        {
            LOCALE = "jp";
        }
        else if (lang == SystemLanguage.Korean)
        {
            LOCALE = "kr";
        }
        else
        {
            LOCALE = "en";
        }

    }



    public static void LoadTexts(TextAsset localizationXml)
    {
        // The flags are computed from LOCALE at call time, so a later ResolveLocale does not
        // change them until LoadTexts runs again.
        NON_DEFAULT = !LOCALE.Equals("en");

        CN = LOCALE.Equals("cn");
        JP = LOCALE.Equals("jp");
        KR = LOCALE.Equals("kr");

        Dictionary<string, string> ENG_TEXTS = new Dictionary<string, string>();
        Dictionary<string, string> CN_TEXTS = new Dictionary<string, string>();
        Dictionary<string, string> JP_TEXTS = new Dictionary<string, string>();
        Dictionary<string, string> KR_TEXTS = new Dictionary<string, string>();

        // Rebuilt on each call, so texts from an earlier load are dropped.
        texts = new Dictionary<string, Dictionary<string, string>>();
        texts.Add("en", ENG_TEXTS);
        texts.Add("jp", JP_TEXTS);
        texts.Add("cn", CN_TEXTS);
        texts.Add("kr", KR_TEXTS);

        XmlDocument doc = new XmlDocument();
        // A null resolver keeps the parser from fetching external DTDs or entities referenced by
        // the asset.
        doc.XmlResolver = null;

        doc.LoadXml(localizationXml.text);
        XmlNodeList nodeList = doc.GetElementsByTagName("text");

        // Each text element needs an id attribute, and each of its children needs an id attribute
        // naming one of the four locales, with the string as its inner text. A child with any
        // other locale code throws KeyNotFoundException. An id repeated within one locale throws
        // ArgumentException from Dictionary.Add.
        foreach (XmlNode node in nodeList)
        {
            string id = node.Attributes["id"].Value;

            XmlNodeList childNodeList = node.ChildNodes;

            foreach (XmlNode childNode in childNodeList)
            {
                string locale = childNode.Attributes["id"].Value;
                texts[locale].Add(id, childNode.InnerText);
            }
        }
    }

    /// <summary>
    /// Throws KeyNotFoundException when the id is missing for the current locale, with no fallback
    /// to English.
    /// </summary>
    public static string GetText(string id)
    {
        return texts[LOCALE][id];
    }

    public static void SetText(tk2dTextMesh textMesh, string id, bool commit)
    {
        SetText(textMesh, id, true, 0);
    }

    /// <summary>
    /// Japanese, Chinese and Korean use the CJK font and every other locale uses the other font. A
    /// fontScale of 0 leaves the mesh's existing scale, and any other value is applied uniformly on
    /// all axes. Commit is called only when commit is true.
    /// </summary>
    public static void SetText(tk2dTextMesh textMesh, string id, bool commit, float fontScale)
    {
        string text = GetText(id);

        if (LOCALE.Equals("jp") || LOCALE.Equals("cn") || LOCALE.Equals("kr"))
        {
            textMesh.font = FontManager.CJK_FONT_DATA;
        }
        else
        {
            textMesh.font = FontManager.OSAKA_FONT_DATA;
        }

        textMesh.text = text;

        if (fontScale != 0)
        {
            textMesh.scale = new Vector3(fontScale, fontScale, fontScale);
        }

        if (commit)
        {
            textMesh.Commit();
        }
    }

    public static void SetText(GameObject gameOject, string id, bool commit, float fontScale)
    {
        SetText(gameOject.GetComponent<tk2dTextMesh>(), id, commit, fontScale);
    }
    public static void SetText(GameObject gameOject, string id, bool commit)
    {
        SetText(gameOject.GetComponent<tk2dTextMesh>(), id, commit, 0);
    }
    /// <summary>
    /// Does nothing unless the transform's own object has the given name, so it can be applied to
    /// each transform in turn.
    /// </summary>
    public static void SetTextWithTransform(Transform transform, string gameObjectName, string id, bool commit, float fontScale)
    {
        if (transform.gameObject.name.Equals(gameObjectName))
        {
            SetText(transform.gameObject.GetComponent<tk2dTextMesh>(), id, commit, fontScale);
        }
    }
    public static void SetTextWithTransform(Transform transform, string gameObjectName, string id, bool commit)
    {
        if (transform.gameObject.name.Equals(gameObjectName))
        {
            SetText(transform.gameObject.GetComponent<tk2dTextMesh>(), id, commit, 0);
        }
    }
    /// <summary>
    /// GameObject.Find returns null when no active object has this name, and the GetComponent call
    /// on it then throws.
    /// </summary>
    public static void SetText(string gameObjectName, string id, bool commit, float fontScale)
    {
        SetText(GameObject.Find(gameObjectName).GetComponent<tk2dTextMesh>(), id, commit, fontScale);
    }
    public static void SetText(string gameObjectName, string id, bool commit)
    {
        SetText(GameObject.Find(gameObjectName).GetComponent<tk2dTextMesh>(), id, commit, 0);
    }
    /// <summary>
    /// The child must exist under root and carry a tk2dTextMesh. The other SetTextForChild
    /// overloads differ only in how root is found and whether a scale is passed.
    /// </summary>
    public static void SetTextForChild(string rootName, string gameObjectName, string id, bool commit, float fontScale)
    {
        GameObject root = GameObject.Find(rootName);
        GameObject child = GameUtils.FindChild(root, gameObjectName, false);

        SetText(child.GetComponent<tk2dTextMesh>(), id, commit, fontScale);
    }

    public static void SetTextForChild(string rootName, string gameObjectName, string id, bool commit)
    {
        GameObject root = GameObject.Find(rootName);
        GameObject child = GameUtils.FindChild(root, gameObjectName, false);

        SetText(child.GetComponent<tk2dTextMesh>(), id, commit, 0);
    }
    public static void SetTextForChild(GameObject root, string gameObjectName, string id, bool commit, float fontScale)
    {
        GameObject child = GameUtils.FindChild(root, gameObjectName, false);

        SetText(child.GetComponent<tk2dTextMesh>(), id, commit, fontScale);
    }

    public static void SetTextForChild(GameObject root, string gameObjectName, string id, bool commit)
    {
        GameObject child = GameUtils.FindChild(root, gameObjectName, false);

        SetText(child.GetComponent<tk2dTextMesh>(), id, commit, 0);
    }


    /// <summary>
    /// The text argument is a text id passed to GetText, not literal text. The object named
    /// labelName is deactivated and the object named textMeshName is filled, so callers apply this
    /// to each transform in turn.
    /// </summary>
    public static void ReplaceLabelToText(Transform transform, string labelName, string textMeshName, string text, float fontScale)
    {
        if (transform.gameObject.name.Equals(labelName))
        {
            transform.gameObject.active = false;
        }
        if (transform.gameObject.name.Equals(textMeshName))
        {
            tk2dTextMesh textMesh = transform.gameObject.GetComponent<tk2dTextMesh>();
            SetText(textMesh, text, true, fontScale);
        }
    }

    public static void ReplaceLabelToText(Transform transform, string labelName, string textMeshName, string text)
    {
        if (transform.gameObject.name.Equals(labelName))
        {
            transform.gameObject.active = false;
        }
        if (transform.gameObject.name.Equals(textMeshName))
        {

            tk2dTextMesh textMesh = transform.gameObject.GetComponent<tk2dTextMesh>();
            SetText(textMesh, text, true, 0);
        }
    }

    /// <summary>
    /// Unlike ReplaceLabelToText, this always hides the label and fills the mesh, so both named
    /// children must exist under root.
    /// </summary>
    public static void ReplaceLabelToTextForChild(GameObject root, string label, string textMeshName, string text, float fontScale)
    {
        GameObject funcLabel = GameUtils.FindChild(root, label, false);

        funcLabel.active = false;


        tk2dTextMesh textMesh = GameUtils.FindChild(root, textMeshName, false).GetComponent<tk2dTextMesh>();

        SetText(textMesh, text, true, fontScale);
    }

    public static void ReplaceLabelToTextForChild(GameObject root, string label, string textMeshName, string text)
    {
        GameObject funcLabel = GameUtils.FindChild(root, label, false);

        funcLabel.active = false;


        tk2dTextMesh textMesh = GameUtils.FindChild(root, textMeshName, false).GetComponent<tk2dTextMesh>();

        SetText(textMesh, text, true, 0);
    }

    /// <summary>
    /// Same as ReplaceLabelToText without hiding a label, and text is again an id.
    /// </summary>
    public static void ReplaceText(Transform transform, string textMeshName, string text, float fontScale)
    {

        if (transform.gameObject.name.Equals(textMeshName))
        {
            tk2dTextMesh textMesh = transform.gameObject.GetComponent<tk2dTextMesh>();
            SetText(textMesh, text, true, fontScale);
        }
    }

    public static void ReplaceText(Transform transform, string textMeshName, string text)
    {

        if (transform.gameObject.name.Equals(textMeshName))
        {
            tk2dTextMesh textMesh = transform.gameObject.GetComponent<tk2dTextMesh>();
            SetText(textMesh, text, true, 0);
        }
    }
}
