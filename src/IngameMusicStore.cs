/*
 * Holds the in-game sound effect clips assigned in the Unity inspector and hands out one clip per
 * IngameSoundType. GetClip is the only lookup, and callers such as ComboManager pass its result
 * straight to MusicManager.PlayIngameSound, which reads the clip's name.
 */
using UnityEngine;


public class IngameMusicStore : MonoBehaviour
{
	/// <summary>
	/// The numeric values are part of the contract, so keep them stable when adding entries.
	/// </summary>
	public enum IngameSoundType{
		ARMOR		= 0,
		BEER		= 1,
		COIN		= 2,
		/// <summary>
		/// ComboManager picks CLANK_0 through CLANK_4 by the number of pending hits, from the first
		/// hit up to the fifth and any later one.
		/// </summary>
		CLANK_0		= 3,
		CLANK_1		= 4,
		CLANK_2		= 5,
		CLANK_3		= 6,
		CLANK_4		= 7,
		DEATH		= 8,
		FAN			= 9,
		GRAVITY_OFF	= 10,
		HAMBURGER	= 11,
		LANTERN		= 12,
		LIFE		= 13,
		MAGNET		= 14,
		PURSE		= 15,
		COMBO		= 16,
		GOLDBAR_1	= 17,
		GOLDBAR_2	= 18,
		GOLDBAR_3	= 19,
		STAR		= 20
	};

	/// <summary>
	/// Unity serializes each public field so it can be set in the inspector. An unassigned field
	/// makes GetClip return null for its type even though the type has a branch.
	/// </summary>
	public	AudioClip	armor;
	public	AudioClip	beer;
	public	AudioClip	coin1;
	/// <summary>
	/// MusicManager.PlayIngameSound plays any clip whose name starts with clank at volume 0.5,
	/// whatever volume the caller passes.
	/// </summary>
	public	AudioClip	clank0;
	public	AudioClip	clank1;
	public	AudioClip	clank2;
	public	AudioClip	clank3;
	public	AudioClip	clank4;
	public	AudioClip	death;
	public	AudioClip	fan;
	public	AudioClip	gravityOff;
	public	AudioClip	hamburger;
	public	AudioClip	lantern;
	public	AudioClip	life;
	public	AudioClip	magnet;
	public	AudioClip	purse;
	public	AudioClip	combo;
	public	AudioClip	goldbar1;
	public	AudioClip	goldbar2;
	public	AudioClip	goldbar3;
	public	AudioClip	star;

	/// <summary>
	/// Returns null for any value not listed. Callers pass the result to
	/// PlayIngameSound, which reads the clip's name and therefore needs a non-null clip.
	/// </summary>
	public AudioClip GetClip (IngameSoundType type)
	{
		// Each enum value has its own branch returning its own field. A new enum entry needs a
		// matching field and branch here, otherwise it falls through to null.
		if (type == IngameSoundType.ARMOR) {
			return armor;
		}
		if (type == IngameSoundType.BEER) {
            return beer;
        }
		if (type == IngameSoundType.COIN) {
			return coin1;
		}
		if (type == IngameSoundType.CLANK_0) {
            return clank0;
        }
        if (type == IngameSoundType.CLANK_1) {
            return clank1;
        }
        if (type == IngameSoundType.CLANK_2) {
            return clank2;
        }
        if (type == IngameSoundType.CLANK_3) {
            return clank3;
        }
        if (type == IngameSoundType.CLANK_4) {
            return clank4;
        }
        if (type == IngameSoundType.DEATH) {
            return death;
        }
        if (type == IngameSoundType.FAN) {
            return fan;
        }
        if (type == IngameSoundType.GRAVITY_OFF) {
            return gravityOff;
        }
        if (type == IngameSoundType.HAMBURGER) {
            return hamburger;
        }
        if (type == IngameSoundType.LANTERN) {
            return lantern;
        }
        if (type == IngameSoundType.LIFE) {
            return life;
        }
        if (type == IngameSoundType.MAGNET) {
            return magnet;
        }
        if (type == IngameSoundType.PURSE) {
            return purse;
        }
        if (type == IngameSoundType.COMBO) {
            return combo;
        }
        if (type == IngameSoundType.GOLDBAR_1) {
            return goldbar1;
        }
        if (type == IngameSoundType.GOLDBAR_2) {
            return goldbar2;
        }
        if (type == IngameSoundType.GOLDBAR_3) {
            return goldbar3;
        }
        if (type == IngameSoundType.STAR) {
            return star;
        }
        return null;
    }
}
