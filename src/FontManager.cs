using UnityEngine;

/// <summary>
/// Lives in the splash scene and hands its two fonts to LocaleManager through the statics.
/// </summary>
public class FontManager : MonoBehaviour {

	public static tk2dFontData CJK_FONT_DATA;

	public static tk2dFontData OSAKA_FONT_DATA;

	/// <summary>
	/// Font with the Chinese, Japanese and Korean glyphs.
	/// </summary>
	public tk2dFontData cjkFont;

	/// <summary>
	/// Font for every other locale.
	/// </summary>
	public tk2dFontData osakaFont;

	void Awake() {
		CJK_FONT_DATA = cjkFont;
		OSAKA_FONT_DATA = osakaFont;
	}
}
