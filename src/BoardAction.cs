/*
 * Holds string names as public static fields of one class with no instance members, grouped by
 * blank lines. They are neither const nor readonly, so any code can reassign them at runtime.
 */
using System;
using UnityEngine;


[Serializable]
public class BoardAction
{
	/// <summary>
	/// Unity does not serialize static fields, so these values always come from the initializers
	/// here and not from saved scene or prefab data.
	/// </summary>
	[NonSerialized] public static string PUSH_GEMS				= "PushGems";
	[NonSerialized] public static string START_ACTION			= "StartAction";
	[NonSerialized] public static string BLOOM_ACTION			= "BloomAction";
	[NonSerialized] public static string SET_BOARD_RADIUS		= "SetBoardRadius";
	
	[NonSerialized] public static string SCORE_POINTS			= "ScorePoints";
	
	[NonSerialized] public static string CREATE_GEM				= "CreateGem";
	[NonSerialized] public static string REMOVE_GEM				= "RemoveGem";
	[NonSerialized] public static string BLOOM_REMOVE_GEM		= "BloomRemoveGem";
	[NonSerialized] public static string UPDATE_GEM				= "UpdateGem";
	[NonSerialized] public static string UPDATE_COLOR			= "UpdateColor";
	
	/// <summary>
	/// The value is "ShoveGemAt", not "ShoveGem", so code that matches on the string must use this
	/// exact text.
	/// </summary>
	[NonSerialized] public static string SHOVE_GEM				= "ShoveGemAt";
	[NonSerialized] public static string DROP_GEM				= "DropGem";
	[NonSerialized] public static string CLEAR_GEM				= "ClearGem";
	[NonSerialized] public static string PUSH_BACK				= "PushBack";
	[NonSerialized] public static string CLEAR_SEED				= "ClearSeed";
	
	[NonSerialized] public static string EXPAND_GEM				= "ExpandGem";
	
	[NonSerialized] public static string SET_GEM_BONUS			= "SetGemBonus";
	[NonSerialized] public static string SET_GEM_PUSHBACK		= "SetGemPushBack";
	
	[NonSerialized] public static string SHINE_GEM				= "ShineGem";
	[NonSerialized] public static string START_AMBIENT_SHINE	= "StartAmbientShine";
	[NonSerialized] public static string STOP_AMBIENT_SHINE		= "StopAmbientShine";
	[NonSerialized] public static string SHINE_WAVE				= "WaveShine";
	
	[NonSerialized] public static string ACTIVATE_POWERUP		= "ActivatePowerup";
	[NonSerialized] public static string UPDATE_AVAILABLE_COLORS = "UpdateAvailableColors";
	/// <summary>
	/// Unlike the identifiers above, this value contains a space, so it cannot be matched against a
	/// camel-case name such as ColorBloom.
	/// </summary>
	[NonSerialized] public static string COLOR_BLOOM			= "Color Bloom";
	
	[NonSerialized] public static string ADD_CELL				= "AddCell";
	[NonSerialized] public static string REMOVE_CELL			= "RemoveCell";
	
	[NonSerialized] public static string CREATE_CELL			= "CreateCell";
	[NonSerialized] public static string ACTIVATE_CELL			= "ActivateCell";
	
	[NonSerialized] public static string ADD_PLAYABLE_HEX		= "AddPlayableHex";
	[NonSerialized] public static string REMOVE_PLAYABLE_HEX	= "RemovePlayableHex";
	
	[NonSerialized] public static string MULTI_BLOOM			= "MultiBloom";

	[NonSerialized] public static string COMBO					= "Combo";
	[NonSerialized] public static string CASCADE				= "Cascade";
	[NonSerialized] public static string CHAIN					= "Chain";
	
	/// <summary>
	/// From here on the values are readable phrases with spaces. For LUCKY_CATCH and
	/// CHAIN_EXPLOSION the text differs from the field name: "Nice Grab" and "Detonation".
	/// </summary>
	[NonSerialized] public static string BONUS_BLITZ			= "Bonus Blitz";
	[NonSerialized] public static string BONUS_CLEAR			= "Bonus Clear";
	[NonSerialized] public static string BOARD_CLEARED			= "Board Cleared";
	[NonSerialized] public static string COLOR_CLEARED			= "Color Cleared";
	[NonSerialized] public static string LUCKY_CATCH			= "Nice Grab";
	[NonSerialized] public static string TRICK_SHOT				= "Trick Shot";
	[NonSerialized] public static string CHAIN_EXPLOSION		= "Detonation";
	[NonSerialized] public static string LAST_PUSH_SURVIVAL		= "Last Push Survival";
	[NonSerialized] public static string PERFECT_BLOOM			= "Perfect Bloom";
	[NonSerialized] public static string HYPER_BLOOM			= "Hyper Bloom";	
	[NonSerialized] public static string FINAL_BLOOM			= "Final Bloom";
	
	/// <summary>
	/// A named value for no action; nothing in this class gives it any meaning beyond its string.
	/// </summary>
	[NonSerialized] public static string NULL_ACTION			= "NullAction";
}
