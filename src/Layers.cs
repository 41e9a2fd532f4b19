/*
 * Holds shared names and numbers for rendering and physics. Sorting-layer names are compile-time
 * constants. Layer indices and platform bit masks are resolved from the project's layer names when
 * the class is first used. Player, enemy and item layers come in front, middle and back bands, and
 * platforms have separate up variants.
 */
using UnityEngine;

public static class Layers
{
	// Sorting Layers
	public const string kPlayerFrontSortingLayer = "Player-Front";
	public const string kPlayerMiddleSortingLayer = "Player-Middle";
	public const string kPlayerBackSortingLayer = "Player-Back";
	public const string kEffectFrontSortingLayer = "Effect-Front";
	public const string kEffectMiddleSortingLayer = "Effect-Middle";
	public const string kEffectBackSortingLayer = "Effect-Back";
	public const string kEnemyBackSortingLayer = "Enemy-Back";
	public const string kEnemyMiddleSortingLayer = "Enemy-Middle";
	public const string kEnemyFrontSortingLayer = "Enemy-Front";

	// Layers
	public static int kPlayerFrontLayer = LayerMask.NameToLayer("Player-Front");
	public static int kPlayerFrontMiddleLayer = LayerMask.NameToLayer("Player-FrontMiddle");
	public static int kPlayerMiddleLayer = LayerMask.NameToLayer("Player-Middle");
	public static int kPlayerMiddleBackLayer = LayerMask.NameToLayer("Player-MiddleBack");
	public static int kPlayerBackLayer = LayerMask.NameToLayer("Player-Back");
	public static int kEnemyFrontLayer = LayerMask.NameToLayer("Enemy-Front");
	public static int kEnemyMiddleLayer = LayerMask.NameToLayer("Enemy-Middle");
	public static int kEnemyBackLayer = LayerMask.NameToLayer("Enemy-Back");
	public static int kItemFrontLayer = LayerMask.NameToLayer("Item-Front");
	public static int kItemBackLayer = LayerMask.NameToLayer("Item-Back");

	// Masks
	public static int kPlatformFrontUpMask = LayerMask.GetMask(new string[]{"Platform-Front-Up"});
	public static int kPlatformMiddleUpMask = LayerMask.GetMask(new string[]{"Platform-Middle-Up"});
	public static int kPlatformBackUpMask = LayerMask.GetMask(new string[]{"Platform-Back-Up"});
	public static int kPlatformFrontMask = LayerMask.GetMask(new string[]{"Platform-Front"});
	public static int kPlatformMiddleMask = LayerMask.GetMask(new string[]{"Platform-Middle"});
	public static int kPlatformBackMask = LayerMask.GetMask(new string[]{"Platform-Back"});
}
