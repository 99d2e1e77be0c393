/*
 * Static screen helpers. ResolveResolutionScheme sets the SCHEME_HD flag that GetHudPosition and
 * GetLevelId read, and the remaining methods turn GScreen dimensions into positions, ranges and
 * proportional sizes. SCHEME_HD is false until ResolveResolutionScheme runs, so that call must
 * come before the HD-dependent helpers. The Get*Scale methods all return the constant 1.
 */
using UnityEngine;

public class PortingHelper
{
    /// <summary>
    /// Only values above 1 have any effect, as RescaleBackground shows.
    /// </summary>
    public static float BG_RESCALE_FACTOR = 1f;

    public static bool SCHEME_HD;
    public static bool isHD()
    {
        return SCHEME_HD;
    }


    private static float REF_WIDTH = 800;
    private static float REF_HEIGHT = 1280;

    /// <summary>
    /// If both dimensions are within 600x1024 the result is SD, and if both are larger it is HD.
    /// Exactly 768x1024 is also HD, and every other mix is SD. For example, 720x1280 is HD, while
    /// 768x1024 fails the second test because its height is not above 1024 and is caught by the
    /// third. 640x960 and 600x1280 are both SD.
    /// </summary>
    public static void ResolveResolutionScheme(Vector2 targetResolution)
    {
        float width = targetResolution.x;
        float height = targetResolution.y;

        if (width <= 600 && height <= 1024)
        {

            SCHEME_HD = false;

        }
        else if (width > 600 && height > 1024)
        {
            SCHEME_HD = true;

        }
        else if (width == 768 && height == 1024)
        {
            SCHEME_HD = true;
        }
        else
        {
            SCHEME_HD = false;
        }
    }

    /// <summary>
    /// Leaves the scale untouched at a factor of 1 or below, and otherwise sets a uniform scale.
    /// </summary>
    public static void RescaleBackground(Transform t)
    {
        if (BG_RESCALE_FACTOR <= 1) return;
        t.localScale = new Vector3(BG_RESCALE_FACTOR, BG_RESCALE_FACTOR, BG_RESCALE_FACTOR);
    }
    /**********************************************************
     ** game objects
    ***********************************************************/

    public static float GetNinjaScale()
    {
        return 1;
    }
    public static float GetArmorScale()
    {
        return 1f;
    }
    public static float GetArmorInBubbleScale()
    {
        return 1;
    }
    public static float GetItemInBubbleScale()
    {
        return 1f;
    }

    public static float GetBurgerScale()
    {
        return 1f;
    }
    public static float GetPlatformScale()
    {
        return 1f;
    }
    public static float GetShurikenScale()
    {
        return 1f;
    }

    public static float GetLanternScale()
    {
        return 1f;
    }

    /// <summary>
    /// x stays within the middle 80% of the width, and y runs from a third of the height to 90% of
    /// it.
    /// </summary>
    public static Vector3 GetRandomPosition(float z)
    {
        float minX = GScreen.width / 10;
        float maxX = GScreen.width - GScreen.width / 10;

        float minY = GScreen.height / 3;
        float maxY = GScreen.height - GScreen.height / 10;

        float x = Random.Range(minX, maxX);
        float y = Random.Range(minY, maxY);

        return new Vector3(x, y, z);
    }

    /// <summary>
    /// Same x range, but y is confined to a band one tenth of the screen height tall, starting at a
    /// third of the height.
    /// </summary>
    public static Vector3 GetRandomPositionForLantern(float z)
    {
        float minX = GScreen.width / 10;
        float maxX = GScreen.width - GScreen.width / 10;

        float minY = GScreen.height / 3;
        float maxY = GScreen.height / 3 + GScreen.height / 10;

        float x = Random.Range(minX, maxX);
        float y = Random.Range(minY, maxY);

        return new Vector3(x, y, z);
    }

    /**********************************************************
     ** fonts
    ***********************************************************/

    public static float GetFontScale()
    {
        return 1;
    }

    public static float GetGravityLevelFontScale()
    {
        return 1f;
    }


    public static float GetComboFontScale()
    {
        return 1;
    }


    /// <summary>
    /// Item types not listed here return Vector3.zero in both schemes.
    /// </summary>
    public static Vector3 GetHudPosition(ItemInBubbleWithActionController.ItemType type)
    {
        Vector3 pos = Vector3.zero;
        if (SCHEME_HD)
        {
            if (type == ItemInBubbleWithActionController.ItemType.HEAVY)
            {
                pos = new Vector3(280, -40, 30);
            }
            else if (type == ItemInBubbleWithActionController.ItemType.BEER)
            {
                pos = new Vector3(360, -40, 30);
            }
            else if (type == ItemInBubbleWithActionController.ItemType.GRAVITY_OFF)
            {
                pos = new Vector3(440, -40, 30);
            }
            else if (type == ItemInBubbleWithActionController.ItemType.ARMOR)
            {
                pos = new Vector3(510, -40, 30);
            }
        }
        else
        {
            if (type == ItemInBubbleWithActionController.ItemType.HEAVY)
            {
                pos = new Vector3(195, -30, 30);
            }
            else if (type == ItemInBubbleWithActionController.ItemType.BEER)
            {
                pos = new Vector3(240, -30, 30);
            }
            else if (type == ItemInBubbleWithActionController.ItemType.GRAVITY_OFF)
            {
                pos = new Vector3(285, -30, 30);
            }
            else if (type == ItemInBubbleWithActionController.ItemType.ARMOR)
            {
                pos = new Vector3(330, -30, 30);
            }
        }
        return pos;
    }

    // dragon eyes scale:
    public static Vector2 GetDragonEyesRange()
    {
        // Starts from the default, so heights outside the listed cases keep it, and 800 to 854
        // also yields the default. A 1280-high screen that is 800 or 720 wide gives (10, 10), and
        // a 1024-high screen gives (20, 23).
        Vector2 range = new Vector2(20, 16);

        if (GScreen.height >= 800 && GScreen.height <= 854)
        {
            range = new Vector2(20, 16);
        }
        else if (GScreen.height == 1280 && GScreen.width == 800)
        {
            range = new Vector2(10, 10);
        }
        else if (GScreen.height == 1280 && GScreen.width == 720)
        {
            range = new Vector2(10, 10);
        }
        else if (GScreen.height == 1024)
        {
            range = new Vector2(20, 23);
        }

        return range;
    }

    /// <summary>
    /// Uses a reference height of 800 rather than REF_HEIGHT, so on a 1600-high screen y is 1600 *
    /// 90 / 800 = 180.
    /// </summary>
    public static Vector3 GetNoSpikesWallPos()
    {
        return new Vector3(GScreen.width / 2, Y_Proportional(90, 800), 10);
    }

    /// <summary>
    /// Maps a size measured on the 1280-high reference screen to the current screen. At a
    /// GScreen.height of 1920, Y_Proportional(640) is 1920 * 640 / 1280 = 960. X_Proportional does
    /// the same against the 800-wide reference.
    /// </summary>
    public static float Y_Proportional(float _height)
    {
        return GScreen.height * _height / REF_HEIGHT;
    }
    public static float X_Proportional(float _width)
    {
        return GScreen.width * _width / REF_WIDTH;
    }

    public static float Y_Proportional(float _height, float refHeight)
    {
        return GScreen.height * _height / refHeight;
    }
    public static float X_Proportional(float _width, float refWidth)
    {
        return GScreen.width * _width / refWidth;
    }

    /// <summary>
    /// Appends _hd in the HD scheme, so level_1 becomes level_1_hd. The scheme must be resolved
    /// before this is called.
    /// </summary>
    public static string GetLevelId(string levelName)
    {
        if (isHD())
            levelName += "_hd";
        return levelName;
    }

    public static bool Is600x1024()
    {
        return GScreen.width == 600 && GScreen.height == 1024;
    }
}
