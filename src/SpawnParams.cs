/// <summary>
/// Holds spawn tuning as mutable statics: each X_DFLT is a default and X the working value, which
/// starts equal to it; bronze, silver, gold and diamond also carry a _MIN, and some items add
/// _POINTS or _LIVE_TIME values. None are readonly, so any change lasts for the rest of the process
/// unless set back from X_DFLT. Static initializers run top to bottom, so each X must stay below
/// its X_DFLT; moved above it, X would start at 0.
/// </summary>
public class SpawnParams {
	
	public static float SPAWN_BRONZE_DFLT = 3.0f;
	public static float SPAWN_BRONZE_MIN = 1.0f;
	public static float SPAWN_BRONZE = SPAWN_BRONZE_DFLT;
	
	public static float SPAWN_SILVER_DFLT = 5.0f;
	public static float SPAWN_SILVER_MIN = 2.0f;
	public static float SPAWN_SILVER = SPAWN_SILVER_DFLT; 
	
	public static float SPAWN_GOLD_DFLT = 7.0f;
	public static float SPAWN_GOLD_MIN = 3.0f;
	public static float SPAWN_GOLD = SPAWN_GOLD_DFLT;
	
	public static float SPAWN_DIAMOND_DFLT = 15.0f;
	public static float SPAWN_DIAMOND_MIN = 8.0f;
	public static float SPAWN_DIAMOND = SPAWN_DIAMOND_DFLT;
	
	public static float SPAWN_COIN_BLOOM_DFLT = 4.0f;
	public static float SPAWN_COIN_BLOOM = SPAWN_COIN_BLOOM_DFLT;
	
	public static float SPAWN_MAGNET_DFLT = 25.0f;
	public static float SPAWN_MAGNET = SPAWN_MAGNET_DFLT;
	public static float SPAWN_MAGNET_POINTS = 200.0f;
	public static float MAGNET_LIVE_TIME = 6.0f;
	
	public static float SPAWN_PURSE_DFLT = 30.0f;
	public static float SPAWN_PURSE = SPAWN_PURSE_DFLT;
	public static float SPAWN_PURSE_POINTS = 1.0f;
	public static float PURSE_LIVE_TIME = 5.0f;

	public static float COIN_BLOOM_LIVE_TIME = 12.0f;
	
	public static float SPAWN_HEART_DFLT = 120.0f;
	public static float SPAWN_HEART = SPAWN_HEART_DFLT;
	public static float SPAWN_HEART_POINTS = 500.0f;
	
	public static float SPAWN_LANTERN_DFLT = 60.0f;
	public static float SPAWN_LANTERN = SPAWN_LANTERN_DFLT;
	public static float SPAWN_LANTERN_POINTS = 1.0f;
	
	public static float SPAWN_GOLDBARS_DFLT = 12.0f;
	public static float SPAWN_GOLDBARS = SPAWN_GOLDBARS_DFLT;
	
	public static float SPAWN_HEAVY_DFLT = 70.0f;
	public static float SPAWN_HEAVY = SPAWN_HEAVY_DFLT;
	public static float SPAWN_HEAVY_POINTS = 500.0f;
	
	public static float SPAWN_ARMOR_DFLT = 80.0f;
	public static float SPAWN_ARMOR = SPAWN_ARMOR_DFLT;
	public static float SPAWN_ARMOR_POINTS = 100.0f;
	
	public static float SPAWN_DEP_BONUS_DFLT = 35.0f;
	public static float SPAWN_DEP_BONUS = SPAWN_DEP_BONUS_DFLT;
	public static float SPAWN_DEP_BONUS_POINTS = 500.0f;
	
	public static float SPAWN_DEP_OBST_DFLT = 40.0f;
	public static float SPAWN_DEP_OBST = SPAWN_DEP_OBST_DFLT;
	public static float SPAWN_DEP_OBST_POINTS = 10.0f;
	
	public static float SPAWN_PLAT_DFLT = 45.0f;
	public static float SPAWN_PLAT = SPAWN_PLAT_DFLT;
	public static float SPAWN_PLAT_POINTS = 100.0f;
	
	public static float SPAWN_SURVIVE_SHURIKENS_DFLT = 10.0f;
	public static float SPAWN_SURVIVE_SHURIKENS = SPAWN_SURVIVE_SHURIKENS_DFLT;
	
	public static float SPAWN_SURVIVE_FANS_DFLT = 10.0f; 
	public static float SPAWN_SURVIVE_FANS = SPAWN_SURVIVE_FANS_DFLT;
	
	public static float SHURIKEN_LIVE_TIME = 6.0f;
}
