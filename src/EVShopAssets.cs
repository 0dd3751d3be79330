using System.Collections.Generic;
using Soomla.Store;

/// <summary>
/// This class defines our game's economy, which includes virtual goods, currencies,
/// purchase types and categories.
/// </summary>
public class EVShopAssets : IStoreAssets {
	/** Static Final Members **/
	
	// NOTE: Create non-colliding inventory item IDs in a range of your choice for each asset type.
	//		 Independent of the type (virtual good, currency or currency pack) all item IDs must be unique.
	
	/** Virtual Currencies **/
	public const string CRYSTAL_CURRENCY_ID      = "currency_crystal";
	/// <summary>
	/// Every id below is a key that SOOMLA persists balances under. Renaming one after release
	/// detaches players' stored balance for that item.
	/// </summary>
	public const string CREDIT_CURRENCY_ID      = "currency_credit";
	/// <summary>
	/// This id is used twice: once as the good's item id and once as its market product id in
	/// PurchaseWithMarket.
	/// </summary>
	public const string NO_ADS_ID      = "no_ads";

	/** currency packs**/
	public const string CRYSTAL_MIN_PACK_ID      = "currency_crystal_min_pack";
	/// <summary>
	/// Market pack ids double as the product id passed to PurchaseWithMarket, so they must match
	/// the product configured in the store.
	/// </summary>
	public const string CRYSTAL_SMALL_PACK_ID      = "currency_crystal_small_pack";
	public const string CRYSTAL_MEDIUM_PACK_ID      = "currency_crystal_medium_pack";
	public const string CRYSTAL_LARGE_PACK_ID      = "currency_crystal_large_pack";
	public const string CRYSTAL_MAX_PACK_ID      = "currency_crystal_max_pack";
	
	/// <summary>
	/// Used only as a market product id by the fixed-amount crystal packs; no pack has this as its
	/// own item id.
	/// </summary>
	public const string CRYSTAL_GIFT_PACK_ID      = "currency_crystal_gift_pack";
	/// <summary>
	/// Fixed-amount crystal pack ids; each must stay distinct from every other item id.
	/// </summary>
	public const string CRYSTAL_5_PACK_ID      = "currency_crystal_5_pack";
	public const string CRYSTAL_10_PACK_ID      = "currency_crystal_10_pack";
	public const string CRYSTAL_25_PACK_ID      = "currency_crystal_25_pack";
	public const string CRYSTAL_50_PACK_ID      = "currency_crystal_50_pack";
	public const string CRYSTAL_75_PACK_ID      = "currency_crystal_75_pack";
	public const string CRYSTAL_100_PACK_ID      = "currency_crystal_100_pack";
	public const string CRYSTAL_125_PACK_ID      = "currency_crystal_125_pack";
	public const string CRYSTAL_150_PACK_ID      = "currency_crystal_150_pack";
	public const string CRYSTAL_200_PACK_ID      = "currency_crystal_200_pack";
	public const string CRYSTAL_250_PACK_ID      = "currency_crystal_250_pack";
	public const string CRYSTAL_300_PACK_ID      = "currency_crystal_300_pack";
	public const string CRYSTAL_400_PACK_ID      = "currency_crystal_400_pack";
	
	/** credit packs**/
	public const string CREDIT_MIN_PACK_ID      = "currency_credit_min_pack";
	/// <summary>
	/// The fixed-amount credit packs also pass this id as their market product id.
	/// </summary>
	public const string CREDIT_SMALL_PACK_ID      = "currency_credit_small_pack";
	public const string CREDIT_MEDIUM_PACK_ID      = "currency_credit_medium_pack";
	public const string CREDIT_LARGE_PACK_ID      = "currency_credit_large_pack";
	public const string CREDIT_MAX_PACK_ID      = "currency_credit_max_pack";
	
	/// <summary>
	/// Fixed-amount credit pack ids; the number in each id matches the amount the pack grants.
	/// </summary>
	public const string CREDIT_5_PACK_ID      = "currency_credit_5_pack";
	public const string CREDIT_10_PACK_ID      = "currency_credit_10_pack";
	public const string CREDIT_25_PACK_ID      = "currency_credit_25_pack";
	public const string CREDIT_50_PACK_ID      = "currency_credit_50_pack";
	public const string CREDIT_75_PACK_ID      = "currency_credit_75_pack";
	public const string CREDIT_100_PACK_ID      = "currency_credit_100_pack";
	public const string CREDIT_125_PACK_ID      = "currency_credit_125_pack";
	public const string CREDIT_150_PACK_ID      = "currency_credit_150_pack";
	public const string CREDIT_200_PACK_ID      = "currency_credit_200_pack";
	public const string CREDIT_250_PACK_ID      = "currency_credit_250_pack";
	public const string CREDIT_300_PACK_ID      = "currency_credit_300_pack";
	public const string CREDIT_400_PACK_ID      = "currency_credit_400_pack";

	/** Drop Magnet **/
	public const string DROP_MAGNET_ID      = "drop_magnet";
	/// <summary>
	/// Upgrade level ids run 1 to 5. Each one is referenced as the NEXT or PREVIOUS of its
	/// neighbour levels, so renaming one means updating both neighbours.
	/// </summary>
	public const string DROP_MAGNET_1_ID      = "drop_magnet_1";
	public const string DROP_MAGNET_2_ID      = "drop_magnet_2";
	public const string DROP_MAGNET_3_ID      = "drop_magnet_3";
	public const string DROP_MAGNET_4_ID      = "drop_magnet_4";
	public const string DROP_MAGNET_5_ID      = "drop_magnet_5";
	
	/** Base Gun **/
	public const string WPN_BASE_ID      = "wpn_base";
	/// <summary>
	/// Same 1–5 level pattern as the magnet chain.
	/// </summary>
	public const string WPN_BASE_1_ID      = "wpn_base_1";
	public const string WPN_BASE_2_ID      = "wpn_base_2";
	public const string WPN_BASE_3_ID      = "wpn_base_3";
	public const string WPN_BASE_4_ID      = "wpn_base_4";
	public const string WPN_BASE_5_ID      = "wpn_base_5";

	/** Laser Gun **/
	public const string WPN_LASER_ID      = "wpn_laser";
	/// <summary>
	/// Same 1–5 level pattern as the magnet chain.
	/// </summary>
	public const string WPN_LASER_1_ID      = "wpn_laser_1";
	public const string WPN_LASER_2_ID      = "wpn_laser_2";
	public const string WPN_LASER_3_ID      = "wpn_laser_3";
	public const string WPN_LASER_4_ID      = "wpn_laser_4";
	public const string WPN_LASER_5_ID      = "wpn_laser_5";

	/** Mine Gun **/
	public const string WPN_MINE_ID      = "wpn_mine";
	/// <summary>
	/// Same 1–5 level pattern as the magnet chain.
	/// </summary>
	public const string WPN_MINE_1_ID      = "wpn_mine_1";
	public const string WPN_MINE_2_ID      = "wpn_mine_2";
	public const string WPN_MINE_3_ID      = "wpn_mine_3";
	public const string WPN_MINE_4_ID      = "wpn_mine_4";
	public const string WPN_MINE_5_ID      = "wpn_mine_5";

	/** Multi Gun **/
	public const string WPN_MULTI_ID      = "wpn_multi";
	/// <summary>
	/// Same 1–5 level pattern as the magnet chain.
	/// </summary>
	public const string WPN_MULTI_1_ID      = "wpn_multi_1";
	public const string WPN_MULTI_2_ID      = "wpn_multi_2";
	public const string WPN_MULTI_3_ID      = "wpn_multi_3";
	public const string WPN_MULTI_4_ID      = "wpn_multi_4";
	public const string WPN_MULTI_5_ID      = "wpn_multi_5";

	/** Shield Gun **/
	public const string WPN_SHIELD_ID      = "wpn_shield";
	/// <summary>
	/// Same 1–5 level pattern as the magnet chain.
	/// </summary>
	public const string WPN_SHIELD_1_ID      = "wpn_shield_1";
	public const string WPN_SHIELD_2_ID      = "wpn_shield_2";
	public const string WPN_SHIELD_3_ID      = "wpn_shield_3";
	public const string WPN_SHIELD_4_ID      = "wpn_shield_4";
	public const string WPN_SHIELD_5_ID      = "wpn_shield_5";

	/** Bomb Gun **/
	public const string WPN_BOMB_ID      = "wpn_bomb";
	/// <summary>
	/// Same 1–5 level pattern as the magnet chain.
	/// </summary>
	public const string WPN_BOMB_1_ID      = "wpn_bomb_1";
	public const string WPN_BOMB_2_ID      = "wpn_bomb_2";
	public const string WPN_BOMB_3_ID      = "wpn_bomb_3";
	public const string WPN_BOMB_4_ID      = "wpn_bomb_4";
	public const string WPN_BOMB_5_ID      = "wpn_bomb_5";

	/** Rocket Gun **/
	public const string WPN_ROCKET_ID      = "wpn_rocket";
	/// <summary>
	/// Same 1–5 level pattern as the magnet chain.
	/// </summary>
	public const string WPN_ROCKET_1_ID      = "wpn_rocket_1";
	public const string WPN_ROCKET_2_ID      = "wpn_rocket_2";
	public const string WPN_ROCKET_3_ID      = "wpn_rocket_3";
	public const string WPN_ROCKET_4_ID      = "wpn_rocket_4";
	public const string WPN_ROCKET_5_ID      = "wpn_rocket_5";

	/** Blue Resource **/
	public const string RES_BLUE_ID      = "res_blue";
	/// <summary>
	/// Resource upgrade level ids, linked like the weapon levels.
	/// </summary>
	public const string RES_BLUE_1_ID      = "res_blue_1";
	public const string RES_BLUE_2_ID      = "res_blue_2";
	public const string RES_BLUE_3_ID      = "res_blue_3";
	public const string RES_BLUE_4_ID      = "res_blue_4";
	public const string RES_BLUE_5_ID      = "res_blue_5";

	/** Red Resource **/
	public const string RES_RED_ID      = "res_red";
	/// <summary>
	/// Resource upgrade level ids, linked like the weapon levels.
	/// </summary>
	public const string RES_RED_1_ID      = "res_red_1";
	public const string RES_RED_2_ID      = "res_red_2";
	public const string RES_RED_3_ID      = "res_red_3";
	public const string RES_RED_4_ID      = "res_red_4";
	public const string RES_RED_5_ID      = "res_red_5";

	/** Green Resource **/
	public const string RES_GREEN_ID      = "res_green";
	/// <summary>
	/// Resource upgrade level ids, linked like the weapon levels.
	/// </summary>
	public const string RES_GREEN_1_ID      = "res_green_1";
	public const string RES_GREEN_2_ID      = "res_green_2";
	public const string RES_GREEN_3_ID      = "res_green_3";
	public const string RES_GREEN_4_ID      = "res_green_4";
	public const string RES_GREEN_5_ID      = "res_green_5";

	/** Purple Resource **/
	public const string RES_PURPLE_ID      = "res_purple";
	/// <summary>
	/// Resource upgrade level ids, linked like the weapon levels.
	/// </summary>
	public const string RES_PURPLE_1_ID      = "res_purple_1";
	public const string RES_PURPLE_2_ID      = "res_purple_2";
	public const string RES_PURPLE_3_ID      = "res_purple_3";
	public const string RES_PURPLE_4_ID      = "res_purple_4";
	public const string RES_PURPLE_5_ID      = "res_purple_5";
	
	/** Cyan Resource **/
	public const string RES_CYAN_ID      = "res_cyan";
	/// <summary>
	/// Resource upgrade level ids, linked like the weapon levels.
	/// </summary>
	public const string RES_CYAN_1_ID      = "res_cyan_1";
	public const string RES_CYAN_2_ID      = "res_cyan_2";
	public const string RES_CYAN_3_ID      = "res_cyan_3";
	public const string RES_CYAN_4_ID      = "res_cyan_4";
	public const string RES_CYAN_5_ID      = "res_cyan_5";

	/** Orange Resource **/
	public const string RES_ORANGE_ID      = "res_orange";
	/// <summary>
	/// Resource upgrade level ids, linked like the weapon levels.
	/// </summary>
	public const string RES_ORANGE_1_ID      = "res_orange_1";
	public const string RES_ORANGE_2_ID      = "res_orange_2";
	public const string RES_ORANGE_3_ID      = "res_orange_3";
	public const string RES_ORANGE_4_ID      = "res_orange_4";
	public const string RES_ORANGE_5_ID      = "res_orange_5";

	/** Ship Frog **/
	public const string SHIP_FROG_ID      = "ship_frog";

	/** Ship Flee **/
	public const string SHIP_FLEE_ID      = "ship_flee";

	/** Ship Duck **/
	public const string SHIP_DUCK_ID      = "ship_duck";

	/** Ship Arrow **/
	public const string SHIP_ARROW_ID      = "ship_arrow";

	/** Ship Bumblebee **/
	public const string SHIP_BUMBLEBEE_ID      = "ship_bumblebee";
	
	/** Fame Packs **/
	public const string SMALL_FAME_PACK_ID = "small_fame_pack";
	/// <summary>
	/// Fame pack ids follow the same uniqueness rule as every other item.
	/// </summary>
	public const string MEDIUM_FAME_PACK_ID = "medium_fame_pack";
	public const string LARGE_FAME_PACK_ID = "large_fame_pack";
	
	/** Blue Resource Generator **/
	public const string RES_GEN_BLUE_ID      = "res_generator_blue";
	/// <summary>
	/// Generator level ids use the prefix "res_generator_" and so never clash with the "res_"
	/// resource ids.
	/// </summary>
	public const string RES_GEN_BLUE_1_ID      = "res_generator_blue_1";
	public const string RES_GEN_BLUE_2_ID      = "res_generator_blue_2";
	public const string RES_GEN_BLUE_3_ID      = "res_generator_blue_3";
	public const string RES_GEN_BLUE_4_ID      = "res_generator_blue_4";
	public const string RES_GEN_BLUE_5_ID      = "res_generator_blue_5";

	/** Red Resource Generator **/
	public const string RES_GEN_RED_ID      = "res_generator_red";
	/// <summary>
	/// Same generator level pattern as blue.
	/// </summary>
	public const string RES_GEN_RED_1_ID      = "res_generator_red_1";
	public const string RES_GEN_RED_2_ID      = "res_generator_red_2";
	public const string RES_GEN_RED_3_ID      = "res_generator_red_3";
	public const string RES_GEN_RED_4_ID      = "res_generator_red_4";
	public const string RES_GEN_RED_5_ID      = "res_generator_red_5";

	/** Green Resource Generator **/
	public const string RES_GEN_GREEN_ID      = "res_generator_green";
	/// <summary>
	/// Same generator level pattern as blue.
	/// </summary>
	public const string RES_GEN_GREEN_1_ID      = "res_generator_green_1";
	public const string RES_GEN_GREEN_2_ID      = "res_generator_green_2";
	public const string RES_GEN_GREEN_3_ID      = "res_generator_green_3";
	public const string RES_GEN_GREEN_4_ID      = "res_generator_green_4";
	public const string RES_GEN_GREEN_5_ID      = "res_generator_green_5";

	/** Purple Resource Generator **/
	public const string RES_GEN_PURPLE_ID      = "res_generator_purple";
	/// <summary>
	/// Same generator level pattern as blue.
	/// </summary>
	public const string RES_GEN_PURPLE_1_ID      = "res_generator_purple_1";
	public const string RES_GEN_PURPLE_2_ID      = "res_generator_purple_2";
	public const string RES_GEN_PURPLE_3_ID      = "res_generator_purple_3";
	public const string RES_GEN_PURPLE_4_ID      = "res_generator_purple_4";
	public const string RES_GEN_PURPLE_5_ID      = "res_generator_purple_5";
	
	/** Cyan Resource Generator **/
	public const string RES_GEN_CYAN_ID      = "res_generator_cyan";
	/// <summary>
	/// Same generator level pattern as blue.
	/// </summary>
	public const string RES_GEN_CYAN_1_ID      = "res_generator_cyan_1";
	public const string RES_GEN_CYAN_2_ID      = "res_generator_cyan_2";
	public const string RES_GEN_CYAN_3_ID      = "res_generator_cyan_3";
	public const string RES_GEN_CYAN_4_ID      = "res_generator_cyan_4";
	public const string RES_GEN_CYAN_5_ID      = "res_generator_cyan_5";

	/** Orange Resource Generator **/
	public const string RES_GEN_ORANGE_ID      = "res_generator_orange";
	/// <summary>
	/// Same generator level pattern as blue.
	/// </summary>
	public const string RES_GEN_ORANGE_1_ID      = "res_generator_orange_1";
	public const string RES_GEN_ORANGE_2_ID      = "res_generator_orange_2";
	public const string RES_GEN_ORANGE_3_ID      = "res_generator_orange_3";
	public const string RES_GEN_ORANGE_4_ID      = "res_generator_orange_4";
	public const string RES_GEN_ORANGE_5_ID      = "res_generator_orange_5";
	
	
	/** Static Members **/
	
	/** Virtual Currencies **/
	public static VirtualCurrency CRYSTAL_CURRENCY = new VirtualCurrency(
			"61",						// name
			"63",					// description		
			CRYSTAL_CURRENCY_ID				// item id
			);
			
	/// <summary>
	/// The second currency. Credit packs and almost every good are priced in it; crystals cover the
	/// top upgrade levels.
	/// </summary>
	public static VirtualCurrency CREDIT_CURRENCY = new VirtualCurrency(
		"60",						// name
		"62",					// description		
		CREDIT_CURRENCY_ID				// item id
		);
	
	/** Virtual Currency Packs **/
	public static VirtualCurrencyPack MIN_PACK = new VirtualCurrencyPack(
			"70",										// name
			"75",								// description
			CRYSTAL_MIN_PACK_ID,							// item id
			500,											// number of currencies in the pack
			CRYSTAL_CURRENCY_ID,							// the currency associated with this pack
			new PurchaseWithMarket(CRYSTAL_MIN_PACK_ID, 4.99)	// purchase type
			);
	
	/// <summary>
	/// Same product id is used for the item id and the market purchase, as with every real-money
	/// crystal pack.
	/// </summary>
	public static VirtualCurrencyPack SMALL_PACK = new VirtualCurrencyPack(
		"71",										// name
		"76",								// description
		CRYSTAL_SMALL_PACK_ID,							// item id
		1200,											// number of currencies in the pack
		CRYSTAL_CURRENCY_ID,							// the currency associated with this pack
		new PurchaseWithMarket(CRYSTAL_SMALL_PACK_ID, 9.99)	// purchase type
		);
		
	/// <summary>
	/// Same product id for item and market purchase.
	/// </summary>
	public static VirtualCurrencyPack MEDIUM_PACK = new VirtualCurrencyPack(
		"72",										// name
		"77",								// description
		CRYSTAL_MEDIUM_PACK_ID,							// item id
		2500,											// number of currencies in the pack
		CRYSTAL_CURRENCY_ID,							// the currency associated with this pack
		new PurchaseWithMarket(CRYSTAL_MEDIUM_PACK_ID, 19.99)	// purchase type
		);
		
	/// <summary>
	/// Same product id for item and market purchase.
	/// </summary>
	public static VirtualCurrencyPack LARGE_PACK = new VirtualCurrencyPack(
		"73",										// name
		"78",								// description
		CRYSTAL_LARGE_PACK_ID,							// item id
		6500,											// number of currencies in the pack
		CRYSTAL_CURRENCY_ID,							// the currency associated with this pack
		new PurchaseWithMarket(CRYSTAL_LARGE_PACK_ID, 49.99)	// purchase type
		);
		
	/// <summary>
	/// The largest real-money pack and the best crystal rate.
	/// </summary>
	public static VirtualCurrencyPack MAX_PACK = new VirtualCurrencyPack(
		"74",										// name
		"79",								// description
		CRYSTAL_MAX_PACK_ID,							// item id
		14000,											// number of currencies in the pack
		CRYSTAL_CURRENCY_ID,							// the currency associated with this pack
		new PurchaseWithMarket(CRYSTAL_MAX_PACK_ID, 79.99)	// purchase type
		);
		
	/// <summary>
	/// This fixed-amount pack and the ones after it each grant a set number of crystals (5 up to
	/// 400). Their item ids differ, so each is a separate catalogue entry even where name,
	/// description and purchase arguments repeat.
	/// </summary>
	public static VirtualCurrencyPack SMALL_5_PACK = new VirtualCurrencyPack(
		"71",										// name
		"76",								// description
		CRYSTAL_5_PACK_ID,							// item id
		5,											// number of currencies in the pack
		CRYSTAL_CURRENCY_ID,							// the currency associated with this pack
		new PurchaseWithMarket(CRYSTAL_GIFT_PACK_ID, 9.99)	// purchase type
		);
	
	public static VirtualCurrencyPack SMALL_10_PACK = new VirtualCurrencyPack(
		"71",										// name
		"76",								// description
		CRYSTAL_10_PACK_ID,							// item id
		10,											// number of currencies in the pack
		CRYSTAL_CURRENCY_ID,							// the currency associated with this pack
		new PurchaseWithMarket(CRYSTAL_GIFT_PACK_ID, 9.99)	// purchase type
		);
	
	public static VirtualCurrencyPack SMALL_25_PACK = new VirtualCurrencyPack(
		"71",										// name
		"76",								// description
		CRYSTAL_25_PACK_ID,							// item id
		25,											// number of currencies in the pack
		CRYSTAL_CURRENCY_ID,							// the currency associated with this pack
		new PurchaseWithMarket(CRYSTAL_GIFT_PACK_ID, 9.99)	// purchase type
		);
		
	public static VirtualCurrencyPack SMALL_50_PACK = new VirtualCurrencyPack(
		"71",										// name
		"76",								// description
		CRYSTAL_50_PACK_ID,							// item id
		50,											// number of currencies in the pack
		CRYSTAL_CURRENCY_ID,							// the currency associated with this pack
		new PurchaseWithMarket(CRYSTAL_GIFT_PACK_ID, 9.99)	// purchase type
		);
		
	public static VirtualCurrencyPack SMALL_75_PACK = new VirtualCurrencyPack(
		"71",										// name
		"76",								// description
		CRYSTAL_75_PACK_ID,							// item id
		75,											// number of currencies in the pack
		CRYSTAL_CURRENCY_ID,							// the currency associated with this pack
		new PurchaseWithMarket(CRYSTAL_GIFT_PACK_ID, 9.99)	// purchase type
		);
		
	public static VirtualCurrencyPack SMALL_100_PACK = new VirtualCurrencyPack(
		"71",										// name
		"76",								// description
		CRYSTAL_100_PACK_ID,							// item id
		100,											// number of currencies in the pack
		CRYSTAL_CURRENCY_ID,							// the currency associated with this pack
		new PurchaseWithMarket(CRYSTAL_GIFT_PACK_ID, 9.99)	// purchase type
		);
		
	public static VirtualCurrencyPack SMALL_125_PACK = new VirtualCurrencyPack(
		"71",										// name
		"76",								// description
		CRYSTAL_125_PACK_ID,							// item id
		125,											// number of currencies in the pack
		CRYSTAL_CURRENCY_ID,							// the currency associated with this pack
		new PurchaseWithMarket(CRYSTAL_GIFT_PACK_ID, 9.99)	// purchase type
		);
		
	public static VirtualCurrencyPack SMALL_150_PACK = new VirtualCurrencyPack(
		"71",										// name
		"76",								// description
		CRYSTAL_150_PACK_ID,							// item id
		150,											// number of currencies in the pack
		CRYSTAL_CURRENCY_ID,							// the currency associated with this pack
		new PurchaseWithMarket(CRYSTAL_GIFT_PACK_ID, 9.99)	// purchase type
		);
		
	public static VirtualCurrencyPack SMALL_200_PACK = new VirtualCurrencyPack(
		"71",										// name
		"76",								// description
		CRYSTAL_200_PACK_ID,							// item id
		200,											// number of currencies in the pack
		CRYSTAL_CURRENCY_ID,							// the currency associated with this pack
		new PurchaseWithMarket(CRYSTAL_GIFT_PACK_ID, 9.99)	// purchase type
		);
		
	public static VirtualCurrencyPack SMALL_250_PACK = new VirtualCurrencyPack(
		"71",										// name
		"76",								// description
		CRYSTAL_250_PACK_ID,							// item id
		250,											// number of currencies in the pack
		CRYSTAL_CURRENCY_ID,							// the currency associated with this pack
		new PurchaseWithMarket(CRYSTAL_GIFT_PACK_ID, 9.99)	// purchase type
		);
		
	public static VirtualCurrencyPack SMALL_300_PACK = new VirtualCurrencyPack(
		"71",										// name
		"76",								// description
		CRYSTAL_300_PACK_ID,							// item id
		300,											// number of currencies in the pack
		CRYSTAL_CURRENCY_ID,							// the currency associated with this pack
		new PurchaseWithMarket(CRYSTAL_GIFT_PACK_ID, 9.99)	// purchase type
		);
		
	public static VirtualCurrencyPack SMALL_400_PACK = new VirtualCurrencyPack(
		"71",										// name
		"76",								// description
		CRYSTAL_400_PACK_ID,							// item id
		400,											// number of currencies in the pack
		CRYSTAL_CURRENCY_ID,							// the currency associated with this pack
		new PurchaseWithMarket(CRYSTAL_GIFT_PACK_ID, 9.99)	// purchase type
		);
		
	/// <summary>
	/// Credit packs are bought with crystals, not real money, so crystals are the only entry point
	/// from real money into credits. Worked rates: 500 credits for 100 crystals is 5 credits per
	/// crystal, rising to 14000 / 850 ≈ 16.5 credits per crystal for the max pack.
	/// </summary>
	public static VirtualCurrencyPack CREDIT_MIN_PACK = new VirtualCurrencyPack(
		"80",										// name
		"85",								// description
		CREDIT_MIN_PACK_ID,							// item id
		500,											// number of currencies in the pack
		CREDIT_CURRENCY_ID,							// the currency associated with this pack
		new PurchaseWithVirtualItem(CRYSTAL_CURRENCY_ID, 100)	// purchase type
		);
	/// <summary>
	/// 1200 / 150 = 8 credits per crystal.
	/// </summary>
	public static VirtualCurrencyPack CREDIT_SMALL_PACK = new VirtualCurrencyPack(
		"81",										// name
		"86",								// description
		CREDIT_SMALL_PACK_ID,							// item id
		1200,											// number of currencies in the pack
		CREDIT_CURRENCY_ID,							// the currency associated with this pack
		new PurchaseWithVirtualItem(CRYSTAL_CURRENCY_ID, 150)	// purchase type
		);
		
	/// <summary>
	/// 2500 / 225 ≈ 11.1 credits per crystal.
	/// </summary>
	public static VirtualCurrencyPack CREDIT_MEDIUM_PACK = new VirtualCurrencyPack(
		"82",										// name
		"87",								// description
		CREDIT_MEDIUM_PACK_ID,							// item id
		2500,											// number of currencies in the pack
		CREDIT_CURRENCY_ID,							// the currency associated with this pack
		new PurchaseWithVirtualItem(CRYSTAL_CURRENCY_ID, 225)	// purchase type
		);		
	/// <summary>
	/// 6500 / 500 = 13 credits per crystal.
	/// </summary>
	public static VirtualCurrencyPack CREDIT_LARGE_PACK = new VirtualCurrencyPack(
		"83",										// name
		"88",								// description
		CREDIT_LARGE_PACK_ID,							// item id
		6500,											// number of currencies in the pack
		CREDIT_CURRENCY_ID,							// the currency associated with this pack
		new PurchaseWithVirtualItem(CRYSTAL_CURRENCY_ID, 500)	// purchase type
		);
		
	/// <summary>
	/// 14000 / 850 ≈ 16.5 credits per crystal, the best rate of the credit packs.
	/// </summary>
	public static VirtualCurrencyPack CREDIT_MAX_PACK = new VirtualCurrencyPack(
		"84",										// name
		"89",								// description
		CREDIT_MAX_PACK_ID,							// item id
		14000,											// number of currencies in the pack
		CREDIT_CURRENCY_ID,							// the currency associated with this pack
		new PurchaseWithVirtualItem(CRYSTAL_CURRENCY_ID, 850)	// purchase type
		);
		
	/// <summary>
	/// This fixed-amount pack and the ones after it each grant a set number of credits (5 up to
	/// 400). As with the crystal packs, only the item id and amount set them apart.
	/// </summary>
	public static VirtualCurrencyPack CREDIT_SMALL_5_PACK = new VirtualCurrencyPack(
		"81",										// name
		"86",								// description
		CREDIT_5_PACK_ID,							// item id
		5,											// number of currencies in the pack
		CREDIT_CURRENCY_ID,							// the currency associated with this pack
		new PurchaseWithMarket(CREDIT_SMALL_PACK_ID, 9.99)	// purchase type
		);
	
	public static VirtualCurrencyPack CREDIT_SMALL_10_PACK = new VirtualCurrencyPack(
		"81",										// name
		"86",								// description
		CREDIT_10_PACK_ID,							// item id
		10,											// number of currencies in the pack
		CREDIT_CURRENCY_ID,							// the currency associated with this pack
		new PurchaseWithMarket(CREDIT_SMALL_PACK_ID, 9.99)	// purchase type
		);
	
	public static VirtualCurrencyPack CREDIT_SMALL_25_PACK = new VirtualCurrencyPack(
		"81",										// name
		"86",								// description
		CREDIT_25_PACK_ID,							// item id
		25,											// number of currencies in the pack
		CREDIT_CURRENCY_ID,							// the currency associated with this pack
		new PurchaseWithMarket(CREDIT_SMALL_PACK_ID, 9.99)	// purchase type
		);
		
	public static VirtualCurrencyPack CREDIT_SMALL_50_PACK = new VirtualCurrencyPack(
		"81",										// name
		"86",								// description
		CREDIT_50_PACK_ID,							// item id
		50,											// number of currencies in the pack
		CREDIT_CURRENCY_ID,							// the currency associated with this pack
		new PurchaseWithMarket(CREDIT_SMALL_PACK_ID, 9.99)	// purchase type
		);
		
	public static VirtualCurrencyPack CREDIT_SMALL_75_PACK = new VirtualCurrencyPack(
		"81",										// name
		"86",								// description
		CREDIT_75_PACK_ID,							// item id
		75,											// number of currencies in the pack
		CREDIT_CURRENCY_ID,							// the currency associated with this pack
		new PurchaseWithMarket(CREDIT_SMALL_PACK_ID, 9.99)	// purchase type
		);
		
	public static VirtualCurrencyPack CREDIT_SMALL_100_PACK = new VirtualCurrencyPack(
		"81",										// name
		"86",								// description
		CREDIT_100_PACK_ID,							// item id
		100,											// number of currencies in the pack
		CREDIT_CURRENCY_ID,							// the currency associated with this pack
		new PurchaseWithMarket(CREDIT_SMALL_PACK_ID, 9.99)	// purchase type
		);
		
	public static VirtualCurrencyPack CREDIT_SMALL_125_PACK = new VirtualCurrencyPack(
		"81",										// name
		"86",								// description
		CREDIT_125_PACK_ID,							// item id
		125,											// number of currencies in the pack
		CREDIT_CURRENCY_ID,							// the currency associated with this pack
		new PurchaseWithMarket(CREDIT_SMALL_PACK_ID, 9.99)	// purchase type
		);
		
	public static VirtualCurrencyPack CREDIT_SMALL_150_PACK = new VirtualCurrencyPack(
		"81",										// name
		"86",								// description
		CREDIT_150_PACK_ID,							// item id
		150,											// number of currencies in the pack
		CREDIT_CURRENCY_ID,							// the currency associated with this pack
		new PurchaseWithMarket(CREDIT_SMALL_PACK_ID, 9.99)	// purchase type
		);
		
	public static VirtualCurrencyPack CREDIT_SMALL_200_PACK = new VirtualCurrencyPack(
		"81",										// name
		"86",								// description
		CREDIT_200_PACK_ID,							// item id
		200,											// number of currencies in the pack
		CREDIT_CURRENCY_ID,							// the currency associated with this pack
		new PurchaseWithMarket(CREDIT_SMALL_PACK_ID, 9.99)	// purchase type
		);
		
	public static VirtualCurrencyPack CREDIT_SMALL_250_PACK = new VirtualCurrencyPack(
		"81",										// name
		"86",								// description
		CREDIT_250_PACK_ID,							// item id
		250,											// number of currencies in the pack
		CREDIT_CURRENCY_ID,							// the currency associated with this pack
		new PurchaseWithMarket(CREDIT_SMALL_PACK_ID, 9.99)	// purchase type
		);
		
	public static VirtualCurrencyPack CREDIT_SMALL_300_PACK = new VirtualCurrencyPack(
		"81",										// name
		"86",								// description
		CREDIT_300_PACK_ID,							// item id
		300,											// number of currencies in the pack
		CREDIT_CURRENCY_ID,							// the currency associated with this pack
		new PurchaseWithMarket(CREDIT_SMALL_PACK_ID, 9.99)	// purchase type
		);
		
	public static VirtualCurrencyPack CREDIT_SMALL_400_PACK = new VirtualCurrencyPack(
		"81",										// name
		"86",								// description
		CREDIT_400_PACK_ID,							// item id
		400,											// number of currencies in the pack
		CREDIT_CURRENCY_ID,							// the currency associated with this pack
		new PurchaseWithMarket(CREDIT_SMALL_PACK_ID, 9.99)	// purchase type
		);


	/** Virtual Goods **/
	public static VirtualGood NO_ADS = new LifetimeVG(
		"187",										// name
		"188",								// description
		NO_ADS_ID,									// item id
		new PurchaseWithMarket(NO_ADS_ID, 0.99)			// the way this virtual good is purchased
		);

	/// <summary>
	/// The base magnet is a LifetimeVG and is the owner of the DROP_MAGNET upgrade chain. Its id
	/// must stay equal to the first argument of every DROP_MAGNET_n upgrade.
	/// </summary>
	public static VirtualGood DROP_MAGNET = new LifetimeVG(
			"5",										// name
			"93",								// description
			DROP_MAGNET_ID,									// item id
			new PurchaseWithVirtualItem(CREDIT_CURRENCY_ID, 400)			// the way this virtual good is purchased
			);
	/// <summary>
	/// Every upgrade chain below follows the same rules. Level 1 has a null PREVIOUS, level 5 has a
	/// null NEXT, and each middle level names its neighbours both ways. The first argument is the
	/// id of the LifetimeVG that owns the chain, and that good must also be returned by GetGoods. A
	/// wrong or one-sided link leaves a level that can never be reached or never be left.
	/// </summary>
	public static VirtualGood DROP_MAGNET_1 = new UpgradeVG(
			DROP_MAGNET_ID,								// ID of the good associated with upgrades
			DROP_MAGNET_2_ID,										// NEXT
			null,													// PREVIOUS
			"94",										// name
			"95",								// description
			DROP_MAGNET_1_ID,										// item id
			new PurchaseWithVirtualItem(CREDIT_CURRENCY_ID, 800)					// the way this virtual good is purchased
			);
	/// <summary>
	/// Magnet level prices roughly triple, then nearly double: 800, 2600, 7200, 12000.
	/// </summary>
	public static VirtualGood DROP_MAGNET_2 = new UpgradeVG(
			DROP_MAGNET_ID,					// ID of the good associated with upgrades
			DROP_MAGNET_3_ID,											// NEXT
			DROP_MAGNET_1_ID,													// PREVIOUS
			"94",										// name
			"95",								// description
			DROP_MAGNET_2_ID,										// item id
			new PurchaseWithVirtualItem(CREDIT_CURRENCY_ID, 2600)					// the way this virtual good is purchased
			);
	public static VirtualGood DROP_MAGNET_3 = new UpgradeVG(
			DROP_MAGNET_ID,					// ID of the good associated with upgrades
			DROP_MAGNET_4_ID,											// NEXT
			DROP_MAGNET_2_ID,													// PREVIOUS
			"94",										// name
			"95",								// description
			DROP_MAGNET_3_ID,										// item id
			new PurchaseWithVirtualItem(CREDIT_CURRENCY_ID, 7200)					// the way this virtual good is purchased
			);
	public static VirtualGood DROP_MAGNET_4 = new UpgradeVG(
			DROP_MAGNET_ID,					// ID of the good associated with upgrades
			DROP_MAGNET_5_ID,											// NEXT
			DROP_MAGNET_3_ID,													// PREVIOUS
			"94",										// name
			"95",								// description
			DROP_MAGNET_4_ID,										// item id
			new PurchaseWithVirtualItem(CREDIT_CURRENCY_ID, 12000)					// the way this virtual good is purchased
			);
	/// <summary>
	/// The last magnet level costs crystals instead of credits. The full chain costs 400 + 800 +
	/// 2600 + 7200 + 12000 = 23000 credits, plus this final 400 crystals.
	/// </summary>
	public static VirtualGood DROP_MAGNET_5 = new UpgradeVG(
			DROP_MAGNET_ID,					// ID of the good associated with upgrades
			null,											// NEXT
			DROP_MAGNET_4_ID,													// PREVIOUS
			"94",										// name
			"95",								// description
			DROP_MAGNET_5_ID,										// item id
			new PurchaseWithVirtualItem(CRYSTAL_CURRENCY_ID, 400)					// the way this virtual good is purchased
			);

	/// <summary>
	/// The base weapon is the cheapest weapon at 400 credits. Weapon base prices then rise in this
	/// order: multi 800, rocket 1600, laser 2400, mine and shield 3200, bomb 4800.
	/// </summary>
	public static VirtualGood WPN_BASE = new LifetimeVG(
			"96",										// name
			"97",								// description
			WPN_BASE_ID,									// item id
			new PurchaseWithVirtualItem(CREDIT_CURRENCY_ID, 400)			// the way this virtual good is purchased
			);
	/// <summary>
	/// Level 1 of the base weapon; same link rules as the magnet chain.
	/// </summary>
	public static VirtualGood WPN_BASE_1 = new UpgradeVG(
			WPN_BASE_ID,								// ID of the good associated with upgrades
			WPN_BASE_2_ID,										// NEXT
			null,													// PREVIOUS
			"98",										// name
			"99",								// description
			WPN_BASE_1_ID,										// item id
			new PurchaseWithVirtualItem(CREDIT_CURRENCY_ID, 800)					// the way this virtual good is purchased
			);
	public static VirtualGood WPN_BASE_2 = new UpgradeVG(
			WPN_BASE_ID,					// ID of the good associated with upgrades
			WPN_BASE_3_ID,											// NEXT
			WPN_BASE_1_ID,													// PREVIOUS
			"98",										// name
			"99",								// description
			WPN_BASE_2_ID,										// item id
			new PurchaseWithVirtualItem(CREDIT_CURRENCY_ID, 2600)					// the way this virtual good is purchased
			);
	public static VirtualGood WPN_BASE_3 = new UpgradeVG(
			WPN_BASE_ID,					// ID of the good associated with upgrades
			WPN_BASE_4_ID,											// NEXT
			WPN_BASE_2_ID,													// PREVIOUS
			"98",										// name
			"99",								// description
			WPN_BASE_3_ID,										// item id
			new PurchaseWithVirtualItem(CREDIT_CURRENCY_ID, 7200)					// the way this virtual good is purchased
			);
	public static VirtualGood WPN_BASE_4 = new UpgradeVG(
			WPN_BASE_ID,					// ID of the good associated with upgrades
			WPN_BASE_5_ID,											// NEXT
			WPN_BASE_3_ID,													// PREVIOUS
			"98",										// name
			"99",								// description
			WPN_BASE_4_ID,										// item id
			new PurchaseWithVirtualItem(CREDIT_CURRENCY_ID, 18000)					// the way this virtual good is purchased
			);
	/// <summary>
	/// Final base-weapon level in crystals. Full chain: 400 + 800 + 2600 + 7200 + 18000 = 29000
	/// credits, plus 250 crystals.
	/// </summary>
	public static VirtualGood WPN_BASE_5 = new UpgradeVG(
			WPN_BASE_ID,										// ID of the good associated with upgrades
			null,											// NEXT
			WPN_BASE_4_ID,													// PREVIOUS
			"98",										// name
			"99",								// description
			WPN_BASE_5_ID,										// item id
			new PurchaseWithVirtualItem(CRYSTAL_CURRENCY_ID, 250)					// the way this virtual good is purchased
			);

	public static VirtualGood WPN_MULTI = new LifetimeVG(
			"108",										// name
			"109",								// description
			WPN_MULTI_ID,									// item id
			new PurchaseWithVirtualItem(CREDIT_CURRENCY_ID, 800)			// the way this virtual good is purchased
			);
	/// <summary>
	/// Multi upgrades start at 2600, the price of the second base-weapon level.
	/// </summary>
	public static VirtualGood WPN_MULTI_1 = new UpgradeVG(
			WPN_MULTI_ID,								// ID of the good associated with upgrades
			WPN_MULTI_2_ID,										// NEXT
			null,													// PREVIOUS
			"110",										// name
			"111",								// description
			WPN_MULTI_1_ID,										// item id
			new PurchaseWithVirtualItem(CREDIT_CURRENCY_ID, 2600)					// the way this virtual good is purchased
			);
	public static VirtualGood WPN_MULTI_2 = new UpgradeVG(
			WPN_MULTI_ID,					// ID of the good associated with upgrades
			WPN_MULTI_3_ID,											// NEXT
			WPN_MULTI_1_ID,													// PREVIOUS
			"110",										// name
			"111",								// description
			WPN_MULTI_2_ID,										// item id
			new PurchaseWithVirtualItem(CREDIT_CURRENCY_ID, 7200)					// the way this virtual good is purchased
			);
	public static VirtualGood WPN_MULTI_3 = new UpgradeVG(
			WPN_MULTI_ID,					// ID of the good associated with upgrades
			WPN_MULTI_4_ID,											// NEXT
			WPN_MULTI_2_ID,													// PREVIOUS
			"110",										// name
			"111",								// description
			WPN_MULTI_3_ID,										// item id
			new PurchaseWithVirtualItem(CREDIT_CURRENCY_ID, 18000)					// the way this virtual good is purchased
			);
	public static VirtualGood WPN_MULTI_4 = new UpgradeVG(
			WPN_MULTI_ID,					// ID of the good associated with upgrades
			WPN_MULTI_5_ID,											// NEXT
			WPN_MULTI_3_ID,													// PREVIOUS
			"110",										// name
			"111",								// description
			WPN_MULTI_4_ID,										// item id
			new PurchaseWithVirtualItem(CREDIT_CURRENCY_ID, 36000)					// the way this virtual good is purchased
			);
	/// <summary>
	/// Full multi chain: 800 + 2600 + 7200 + 18000 + 36000 = 64600 credits, plus 300 crystals here.
	/// </summary>
	public static VirtualGood WPN_MULTI_5 = new UpgradeVG(
			WPN_MULTI_ID,										// ID of the good associated with upgrades
			null,											// NEXT
			WPN_MULTI_4_ID,													// PREVIOUS
			"110",										// name
			"111",								// description
			WPN_MULTI_5_ID,										// item id
			new PurchaseWithVirtualItem(CRYSTAL_CURRENCY_ID, 300)					// the way this virtual good is purchased
			);

	public static VirtualGood WPN_ROCKET = new LifetimeVG(
			"120",										// name
			"121",								// description
			WPN_ROCKET_ID,									// item id
			new PurchaseWithVirtualItem(CREDIT_CURRENCY_ID, 1600)			// the way this virtual good is purchased
			);
	/// <summary>
	/// Rocket and laser levels 2–4 share the prices 12000, 28000 and 48000.
	/// </summary>
	public static VirtualGood WPN_ROCKET_1 = new UpgradeVG(
			WPN_ROCKET_ID,								// ID of the good associated with upgrades
			WPN_ROCKET_2_ID,										// NEXT
			null,													// PREVIOUS
			"122",										// name
			"123",								// description
			WPN_ROCKET_1_ID,										// item id
			new PurchaseWithVirtualItem(CREDIT_CURRENCY_ID, 4800)					// the way this virtual good is purchased
			);
	public static VirtualGood WPN_ROCKET_2 = new UpgradeVG(
			WPN_ROCKET_ID,					// ID of the good associated with upgrades
			WPN_ROCKET_3_ID,											// NEXT
			WPN_ROCKET_1_ID,													// PREVIOUS
			"122",										// name
			"123",								// description
			WPN_ROCKET_2_ID,										// item id
			new PurchaseWithVirtualItem(CREDIT_CURRENCY_ID, 12000)					// the way this virtual good is purchased
			);
	public static VirtualGood WPN_ROCKET_3 = new UpgradeVG(
			WPN_ROCKET_ID,					// ID of the good associated with upgrades
			WPN_ROCKET_4_ID,											// NEXT
			WPN_ROCKET_2_ID,													// PREVIOUS
			"122",										// name
			"123",								// description
			WPN_ROCKET_3_ID,										// item id
			new PurchaseWithVirtualItem(CREDIT_CURRENCY_ID, 28000)					// the way this virtual good is purchased
			);
	public static VirtualGood WPN_ROCKET_4 = new UpgradeVG(
			WPN_ROCKET_ID,					// ID of the good associated with upgrades
			WPN_ROCKET_5_ID,											// NEXT
			WPN_ROCKET_3_ID,													// PREVIOUS
			"122",										// name
			"123",								// description
			WPN_ROCKET_4_ID,										// item id
			new PurchaseWithVirtualItem(CREDIT_CURRENCY_ID, 48000)					// the way this virtual good is purchased
			);
	/// <summary>
	/// Full rocket chain: 1600 + 4800 + 12000 + 28000 + 48000 = 94400 credits, plus 350 crystals
	/// here.
	/// </summary>
	public static VirtualGood WPN_ROCKET_5 = new UpgradeVG(
			WPN_ROCKET_ID,										// ID of the good associated with upgrades
			null,											// NEXT
			WPN_ROCKET_4_ID,													// PREVIOUS
			"122",										// name
			"123",								// description
			WPN_ROCKET_5_ID,										// item id
			new PurchaseWithVirtualItem(CRYSTAL_CURRENCY_ID, 350)					// the way this virtual good is purchased
			);

	public static VirtualGood WPN_LASER = new LifetimeVG(
			"100",										// name
			"101",								// description
			WPN_LASER_ID,									// item id
			new PurchaseWithVirtualItem(CREDIT_CURRENCY_ID, 2400)			// the way this virtual good is purchased
			);
	/// <summary>
	/// Laser level 1 costs the same as rocket level 1 (4800).
	/// </summary>
	public static VirtualGood WPN_LASER_1 = new UpgradeVG(
			WPN_LASER_ID,								// ID of the good associated with upgrades
			WPN_LASER_2_ID,										// NEXT
			null,													// PREVIOUS
			"102",										// name
			"103",								// description
			WPN_LASER_1_ID,										// item id
			new PurchaseWithVirtualItem(CREDIT_CURRENCY_ID, 4800)					// the way this virtual good is purchased
			);
	public static VirtualGood WPN_LASER_2 = new UpgradeVG(
			WPN_LASER_ID,					// ID of the good associated with upgrades
			WPN_LASER_3_ID,											// NEXT
			WPN_LASER_1_ID,													// PREVIOUS
			"102",										// name
			"103",								// description
			WPN_LASER_2_ID,										// item id
			new PurchaseWithVirtualItem(CREDIT_CURRENCY_ID, 12000)					// the way this virtual good is purchased
			);
	public static VirtualGood WPN_LASER_3 = new UpgradeVG(
			WPN_LASER_ID,					// ID of the good associated with upgrades
			WPN_LASER_4_ID,											// NEXT
			WPN_LASER_2_ID,													// PREVIOUS
			"102",										// name
			"103",								// description
			WPN_LASER_3_ID,										// item id
			new PurchaseWithVirtualItem(CREDIT_CURRENCY_ID, 28000)					// the way this virtual good is purchased
			);
	public static VirtualGood WPN_LASER_4 = new UpgradeVG(
			WPN_LASER_ID,					// ID of the good associated with upgrades
			WPN_LASER_5_ID,											// NEXT
			WPN_LASER_3_ID,													// PREVIOUS
			"102",										// name
			"103",								// description
			WPN_LASER_4_ID,										// item id
			new PurchaseWithVirtualItem(CREDIT_CURRENCY_ID, 48000)					// the way this virtual good is purchased
			);
	/// <summary>
	/// Full laser chain: 2400 + 4800 + 12000 + 28000 + 48000 = 95200 credits, plus 300 crystals
	/// here.
	/// </summary>
	public static VirtualGood WPN_LASER_5 = new UpgradeVG(
			WPN_LASER_ID,										// ID of the good associated with upgrades
			null,											// NEXT
			WPN_LASER_4_ID,													// PREVIOUS
			"102",										// name
			"103",								// description
			WPN_LASER_5_ID,										// item id
			new PurchaseWithVirtualItem(CRYSTAL_CURRENCY_ID, 300)					// the way this virtual good is purchased
			);

	public static VirtualGood WPN_MINE = new LifetimeVG(
			"104",										// name
			"105",								// description
			WPN_MINE_ID,									// item id
			new PurchaseWithVirtualItem(CREDIT_CURRENCY_ID, 3200)			// the way this virtual good is purchased
			);
	/// <summary>
	/// Mine and shield chains share every credit price.
	/// </summary>
	public static VirtualGood WPN_MINE_1 = new UpgradeVG(
			WPN_MINE_ID,								// ID of the good associated with upgrades
			WPN_MINE_2_ID,										// NEXT
			null,													// PREVIOUS
			"106",										// name
			"107",								// description
			WPN_MINE_1_ID,										// item id
			new PurchaseWithVirtualItem(CREDIT_CURRENCY_ID, 7800)					// the way this virtual good is purchased
			);
	public static VirtualGood WPN_MINE_2 = new UpgradeVG(
			WPN_MINE_ID,					// ID of the good associated with upgrades
			WPN_MINE_3_ID,											// NEXT
			WPN_MINE_1_ID,													// PREVIOUS
			"106",										// name
			"107",								// description
			WPN_MINE_2_ID,										// item id
			new PurchaseWithVirtualItem(CREDIT_CURRENCY_ID, 14400)					// the way this virtual good is purchased
			);
	public static VirtualGood WPN_MINE_3 = new UpgradeVG(
			WPN_MINE_ID,					// ID of the good associated with upgrades
			WPN_MINE_4_ID,											// NEXT
			WPN_MINE_2_ID,													// PREVIOUS
			"106",										// name
			"107",								// description
			WPN_MINE_3_ID,										// item id
			new PurchaseWithVirtualItem(CREDIT_CURRENCY_ID, 32000)					// the way this virtual good is purchased
			);
	public static VirtualGood WPN_MINE_4 = new UpgradeVG(
			WPN_MINE_ID,					// ID of the good associated with upgrades
			WPN_MINE_5_ID,											// NEXT
			WPN_MINE_3_ID,													// PREVIOUS
			"106",										// name
			"107",								// description
			WPN_MINE_4_ID,										// item id
			new PurchaseWithVirtualItem(CREDIT_CURRENCY_ID, 62000)					// the way this virtual good is purchased
			);
	/// <summary>
	/// Full mine chain: 3200 + 7800 + 14400 + 32000 + 62000 = 119400 credits, plus 300 crystals
	/// here.
	/// </summary>
	public static VirtualGood WPN_MINE_5 = new UpgradeVG(
			WPN_MINE_ID,										// ID of the good associated with upgrades
			null,											// NEXT
			WPN_MINE_4_ID,													// PREVIOUS
			"106",										// name
			"107",								// description
			WPN_MINE_5_ID,										// item id
			new PurchaseWithVirtualItem(CRYSTAL_CURRENCY_ID, 300)					// the way this virtual good is purchased
			);

	public static VirtualGood WPN_SHIELD = new LifetimeVG(
			"116",										// name
			"117",								// description
			WPN_SHIELD_ID,									// item id
			new PurchaseWithVirtualItem(CREDIT_CURRENCY_ID, 3200)			// the way this virtual good is purchased
			);
	/// <summary>
	/// Same prices as the mine chain.
	/// </summary>
	public static VirtualGood WPN_SHIELD_1 = new UpgradeVG(
			WPN_SHIELD_ID,								// ID of the good associated with upgrades
			WPN_SHIELD_2_ID,										// NEXT
			null,													// PREVIOUS
			"118",										// name
			"119",								// description
			WPN_SHIELD_1_ID,										// item id
			new PurchaseWithVirtualItem(CREDIT_CURRENCY_ID, 7800)					// the way this virtual good is purchased
			);
	public static VirtualGood WPN_SHIELD_2 = new UpgradeVG(
			WPN_SHIELD_ID,					// ID of the good associated with upgrades
			WPN_SHIELD_3_ID,											// NEXT
			WPN_SHIELD_1_ID,													// PREVIOUS
			"118",										// name
			"119",								// description
			WPN_SHIELD_2_ID,										// item id
			new PurchaseWithVirtualItem(CREDIT_CURRENCY_ID, 14400)					// the way this virtual good is purchased
			);
	public static VirtualGood WPN_SHIELD_3 = new UpgradeVG(
			WPN_SHIELD_ID,					// ID of the good associated with upgrades
			WPN_SHIELD_4_ID,											// NEXT
			WPN_SHIELD_2_ID,													// PREVIOUS
			"118",										// name
			"119",								// description
			WPN_SHIELD_3_ID,										// item id
			new PurchaseWithVirtualItem(CREDIT_CURRENCY_ID, 32000)					// the way this virtual good is purchased
			);
	public static VirtualGood WPN_SHIELD_4 = new UpgradeVG(
			WPN_SHIELD_ID,					// ID of the good associated with upgrades
			WPN_SHIELD_5_ID,											// NEXT
			WPN_SHIELD_3_ID,													// PREVIOUS
			"118",										// name
			"119",								// description
			WPN_SHIELD_4_ID,										// item id
			new PurchaseWithVirtualItem(CREDIT_CURRENCY_ID, 62000)					// the way this virtual good is purchased
			);
	/// <summary>
	/// The shield chain uses the same credit prices as the mine chain: 119400 credits in total,
	/// plus 300 crystals here.
	/// </summary>
	public static VirtualGood WPN_SHIELD_5 = new UpgradeVG(
			WPN_SHIELD_ID,										// ID of the good associated with upgrades
			null,											// NEXT
			WPN_SHIELD_4_ID,													// PREVIOUS
			"118",										// name
			"119",								// description
			WPN_SHIELD_5_ID,										// item id
			new PurchaseWithVirtualItem(CRYSTAL_CURRENCY_ID, 300)					// the way this virtual good is purchased
			);

	public static VirtualGood WPN_BOMB = new LifetimeVG(
			"112",										// name
			"113",								// description
			WPN_BOMB_ID,									// item id
			new PurchaseWithVirtualItem(CREDIT_CURRENCY_ID, 4800)			// the way this virtual good is purchased
			);
	/// <summary>
	/// Bomb level 1 costs 8000, more than any other level 1.
	/// </summary>
	public static VirtualGood WPN_BOMB_1 = new UpgradeVG(
			WPN_BOMB_ID,								// ID of the good associated with upgrades
			WPN_BOMB_2_ID,										// NEXT
			null,													// PREVIOUS
			"114",										// name
			"115",								// description
			WPN_BOMB_1_ID,										// item id
			new PurchaseWithVirtualItem(CREDIT_CURRENCY_ID, 8000)					// the way this virtual good is purchased
			);
	public static VirtualGood WPN_BOMB_2 = new UpgradeVG(
			WPN_BOMB_ID,					// ID of the good associated with upgrades
			WPN_BOMB_3_ID,											// NEXT
			WPN_BOMB_1_ID,													// PREVIOUS
			"114",										// name
			"115",								// description
			WPN_BOMB_2_ID,										// item id
			new PurchaseWithVirtualItem(CREDIT_CURRENCY_ID, 14400)					// the way this virtual good is purchased
			);
	public static VirtualGood WPN_BOMB_3 = new UpgradeVG(
			WPN_BOMB_ID,					// ID of the good associated with upgrades
			WPN_BOMB_4_ID,											// NEXT
			WPN_BOMB_2_ID,													// PREVIOUS
			"114",										// name
			"115",								// description
			WPN_BOMB_3_ID,										// item id
			new PurchaseWithVirtualItem(CREDIT_CURRENCY_ID, 32000)					// the way this virtual good is purchased
			);
	public static VirtualGood WPN_BOMB_4 = new UpgradeVG(
			WPN_BOMB_ID,					// ID of the good associated with upgrades
			WPN_BOMB_5_ID,											// NEXT
			WPN_BOMB_3_ID,													// PREVIOUS
			"114",										// name
			"115",								// description
			WPN_BOMB_4_ID,										// item id
			new PurchaseWithVirtualItem(CREDIT_CURRENCY_ID, 68000)					// the way this virtual good is purchased
			);
	/// <summary>
	/// The bomb is the most expensive weapon: 4800 + 8000 + 14400 + 32000 + 68000 = 127200 credits,
	/// plus 500 crystals here.
	/// </summary>
	public static VirtualGood WPN_BOMB_5 = new UpgradeVG(
			WPN_BOMB_ID,										// ID of the good associated with upgrades
			null,											// NEXT
			WPN_BOMB_4_ID,													// PREVIOUS
			"114",										// name
			"115",								// description
			WPN_BOMB_5_ID,										// item id
			new PurchaseWithVirtualItem(CRYSTAL_CURRENCY_ID, 500)					// the way this virtual good is purchased
			);

	public static VirtualGood RES_BLUE = new LifetimeVG(
			"124",										// name
			"125",								// description
			RES_BLUE_ID,									// item id
			new PurchaseWithVirtualItem(CREDIT_CURRENCY_ID, 1600)			// the way this virtual good is purchased
			);
	/// <summary>
	/// Resource level prices are the same for blue, red, green, purple and cyan.
	/// </summary>
	public static VirtualGood RES_BLUE_1 = new UpgradeVG(
			RES_BLUE_ID,								// ID of the good associated with upgrades
			RES_BLUE_2_ID,										// NEXT
			null,													// PREVIOUS
			"126",										// name
			"127",								// description
			RES_BLUE_1_ID,										// item id
			new PurchaseWithVirtualItem(CREDIT_CURRENCY_ID, 3200)					// the way this virtual good is purchased
			);
	public static VirtualGood RES_BLUE_2 = new UpgradeVG(
			RES_BLUE_ID,					// ID of the good associated with upgrades
			RES_BLUE_3_ID,											// NEXT
			RES_BLUE_1_ID,													// PREVIOUS
			"126",										// name
			"127",								// description
			RES_BLUE_2_ID,										// item id
			new PurchaseWithVirtualItem(CREDIT_CURRENCY_ID, 9400)					// the way this virtual good is purchased
			);
	public static VirtualGood RES_BLUE_3 = new UpgradeVG(
			RES_BLUE_ID,					// ID of the good associated with upgrades
			RES_BLUE_4_ID,											// NEXT
			RES_BLUE_2_ID,													// PREVIOUS
			"126",										// name
			"127",								// description
			RES_BLUE_3_ID,										// item id
			new PurchaseWithVirtualItem(CREDIT_CURRENCY_ID, 14000)					// the way this virtual good is purchased
			);
	/// <summary>
	/// Resource chains switch to crystals one level earlier than the weapons: levels 4 and 5 cost
	/// 100 and 400 crystals. In credits the blue chain costs 1600 + 3200 + 9400 + 14000 = 28200.
	/// </summary>
	public static VirtualGood RES_BLUE_4 = new UpgradeVG(
			RES_BLUE_ID,					// ID of the good associated with upgrades
			RES_BLUE_5_ID,											// NEXT
			RES_BLUE_3_ID,													// PREVIOUS
			"126",										// name
			"127",								// description
			RES_BLUE_4_ID,										// item id
			new PurchaseWithVirtualItem(CRYSTAL_CURRENCY_ID, 100)					// the way this virtual good is purchased
			);
	public static VirtualGood RES_BLUE_5 = new UpgradeVG(
			RES_BLUE_ID,										// ID of the good associated with upgrades
			null,											// NEXT
			RES_BLUE_4_ID,													// PREVIOUS
			"126",										// name
			"127",								// description
			RES_BLUE_5_ID,										// item id
			new PurchaseWithVirtualItem(CRYSTAL_CURRENCY_ID, 400)					// the way this virtual good is purchased
			);

	public static VirtualGood RES_RED = new LifetimeVG(
			"128",										// name
			"129",								// description
			RES_RED_ID,									// item id
			new PurchaseWithVirtualItem(CREDIT_CURRENCY_ID, 1600)			// the way this virtual good is purchased
			);
	/// <summary>
	/// Same prices as blue.
	/// </summary>
	public static VirtualGood RES_RED_1 = new UpgradeVG(
			RES_RED_ID,								// ID of the good associated with upgrades
			RES_RED_2_ID,										// NEXT
			null,													// PREVIOUS
			"130",										// name
			"131",								// description
			RES_RED_1_ID,										// item id
			new PurchaseWithVirtualItem(CREDIT_CURRENCY_ID, 3200)					// the way this virtual good is purchased
			);
	public static VirtualGood RES_RED_2 = new UpgradeVG(
			RES_RED_ID,					// ID of the good associated with upgrades
			RES_RED_3_ID,											// NEXT
			RES_RED_1_ID,													// PREVIOUS
			"130",										// name
			"131",								// description
			RES_RED_2_ID,										// item id
			new PurchaseWithVirtualItem(CREDIT_CURRENCY_ID, 9400)					// the way this virtual good is purchased
			);
	public static VirtualGood RES_RED_3 = new UpgradeVG(
			RES_RED_ID,					// ID of the good associated with upgrades
			RES_RED_4_ID,											// NEXT
			RES_RED_2_ID,													// PREVIOUS
			"130",										// name
			"131",								// description
			RES_RED_3_ID,										// item id
			new PurchaseWithVirtualItem(CREDIT_CURRENCY_ID, 14000)					// the way this virtual good is purchased
			);
	/// <summary>
	/// Same split as blue: 28200 credits for the base and levels 1–3, then 100 + 400 crystals.
	/// </summary>
	public static VirtualGood RES_RED_4 = new UpgradeVG(
			RES_RED_ID,					// ID of the good associated with upgrades
			RES_RED_5_ID,											// NEXT
			RES_RED_3_ID,													// PREVIOUS
			"130",										// name
			"131",								// description
			RES_RED_4_ID,										// item id
			new PurchaseWithVirtualItem(CRYSTAL_CURRENCY_ID, 100)					// the way this virtual good is purchased
			);
	public static VirtualGood RES_RED_5 = new UpgradeVG(
			RES_RED_ID,										// ID of the good associated with upgrades
			null,											// NEXT
			RES_RED_4_ID,													// PREVIOUS
			"130",										// name
			"131",								// description
			RES_RED_5_ID,										// item id
			new PurchaseWithVirtualItem(CRYSTAL_CURRENCY_ID, 400)					// the way this virtual good is purchased
			);

	public static VirtualGood RES_GREEN = new LifetimeVG(
			"132",										// name
			"133",								// description
			RES_GREEN_ID,									// item id
			new PurchaseWithVirtualItem(CREDIT_CURRENCY_ID, 1600)			// the way this virtual good is purchased
			);
	/// <summary>
	/// Same prices as blue.
	/// </summary>
	public static VirtualGood RES_GREEN_1 = new UpgradeVG(
			RES_GREEN_ID,								// ID of the good associated with upgrades
			RES_GREEN_2_ID,										// NEXT
			null,													// PREVIOUS
			"134",										// name
			"135",								// description
			RES_GREEN_1_ID,										// item id
			new PurchaseWithVirtualItem(CREDIT_CURRENCY_ID, 3200)					// the way this virtual good is purchased
			);
	public static VirtualGood RES_GREEN_2 = new UpgradeVG(
			RES_GREEN_ID,					// ID of the good associated with upgrades
			RES_GREEN_3_ID,											// NEXT
			RES_GREEN_1_ID,													// PREVIOUS
			"134",										// name
			"135",								// description
			RES_GREEN_2_ID,										// item id
			new PurchaseWithVirtualItem(CREDIT_CURRENCY_ID, 9400)					// the way this virtual good is purchased
			);
	public static VirtualGood RES_GREEN_3 = new UpgradeVG(
			RES_GREEN_ID,					// ID of the good associated with upgrades
			RES_GREEN_4_ID,											// NEXT
			RES_GREEN_2_ID,													// PREVIOUS
			"134",										// name
			"135",								// description
			RES_GREEN_3_ID,										// item id
			new PurchaseWithVirtualItem(CREDIT_CURRENCY_ID, 14000)					// the way this virtual good is purchased
			);
	/// <summary>
	/// Same split as blue: 28200 credits, then 100 + 400 crystals.
	/// </summary>
	public static VirtualGood RES_GREEN_4 = new UpgradeVG(
			RES_GREEN_ID,					// ID of the good associated with upgrades
			RES_GREEN_5_ID,											// NEXT
			RES_GREEN_3_ID,													// PREVIOUS
			"134",										// name
			"135",								// description
			RES_GREEN_4_ID,										// item id
			new PurchaseWithVirtualItem(CRYSTAL_CURRENCY_ID, 100)					// the way this virtual good is purchased
			);
	public static VirtualGood RES_GREEN_5 = new UpgradeVG(
			RES_GREEN_ID,										// ID of the good associated with upgrades
			null,											// NEXT
			RES_GREEN_4_ID,													// PREVIOUS
			"134",										// name
			"135",								// description
			RES_GREEN_5_ID,										// item id
			new PurchaseWithVirtualItem(CRYSTAL_CURRENCY_ID, 400)					// the way this virtual good is purchased
			);

	public static VirtualGood RES_PURPLE = new LifetimeVG(
			"136",										// name
			"137",								// description
			RES_PURPLE_ID,									// item id
			new PurchaseWithVirtualItem(CREDIT_CURRENCY_ID, 1600)			// the way this virtual good is purchased
			);
	/// <summary>
	/// Same prices as blue.
	/// </summary>
	public static VirtualGood RES_PURPLE_1 = new UpgradeVG(
			RES_PURPLE_ID,								// ID of the good associated with upgrades
			RES_PURPLE_2_ID,										// NEXT
			null,													// PREVIOUS
			"138",										// name
			"139",								// description
			RES_PURPLE_1_ID,										// item id
			new PurchaseWithVirtualItem(CREDIT_CURRENCY_ID, 3200)					// the way this virtual good is purchased
			);
	public static VirtualGood RES_PURPLE_2 = new UpgradeVG(
			RES_PURPLE_ID,					// ID of the good associated with upgrades
			RES_PURPLE_3_ID,											// NEXT
			RES_PURPLE_1_ID,													// PREVIOUS
			"138",										// name
			"139",								// description
			RES_PURPLE_2_ID,										// item id
			new PurchaseWithVirtualItem(CREDIT_CURRENCY_ID, 9400)					// the way this virtual good is purchased
			);
	public static VirtualGood RES_PURPLE_3 = new UpgradeVG(
			RES_PURPLE_ID,					// ID of the good associated with upgrades
			RES_PURPLE_4_ID,											// NEXT
			RES_PURPLE_2_ID,													// PREVIOUS
			"138",										// name
			"139",								// description
			RES_PURPLE_3_ID,										// item id
			new PurchaseWithVirtualItem(CREDIT_CURRENCY_ID, 14000)					// the way this virtual good is purchased
			);
	/// <summary>
	/// Same split as blue: 28200 credits, then 100 + 400 crystals.
	/// </summary>
	public static VirtualGood RES_PURPLE_4 = new UpgradeVG(
			RES_PURPLE_ID,					// ID of the good associated with upgrades
			RES_PURPLE_5_ID,											// NEXT
			RES_PURPLE_3_ID,													// PREVIOUS
			"138",										// name
			"139",								// description
			RES_PURPLE_4_ID,										// item id
			new PurchaseWithVirtualItem(CRYSTAL_CURRENCY_ID, 100)					// the way this virtual good is purchased
			);
	public static VirtualGood RES_PURPLE_5 = new UpgradeVG(
			RES_PURPLE_ID,										// ID of the good associated with upgrades
			null,											// NEXT
			RES_PURPLE_4_ID,													// PREVIOUS
			"138",										// name
			"139",								// description
			RES_PURPLE_5_ID,										// item id
			new PurchaseWithVirtualItem(CRYSTAL_CURRENCY_ID, 400)					// the way this virtual good is purchased
			);
	
	public static VirtualGood RES_CYAN = new LifetimeVG(
			"140",										// name
			"141",								// description
			RES_CYAN_ID,									// item id
			new PurchaseWithVirtualItem(CREDIT_CURRENCY_ID, 1600)			// the way this virtual good is purchased
			);
	/// <summary>
	/// Same prices as blue.
	/// </summary>
	public static VirtualGood RES_CYAN_1 = new UpgradeVG(
			RES_CYAN_ID,								// ID of the good associated with upgrades
			RES_CYAN_2_ID,										// NEXT
			null,													// PREVIOUS
			"142",										// name
			"143",								// description
			RES_CYAN_1_ID,										// item id
			new PurchaseWithVirtualItem(CREDIT_CURRENCY_ID, 3200)					// the way this virtual good is purchased
			);
	public static VirtualGood RES_CYAN_2 = new UpgradeVG(
			RES_CYAN_ID,					// ID of the good associated with upgrades
			RES_CYAN_3_ID,											// NEXT
			RES_CYAN_1_ID,													// PREVIOUS
			"142",										// name
			"143",								// description
			RES_CYAN_2_ID,										// item id
			new PurchaseWithVirtualItem(CREDIT_CURRENCY_ID, 9400)					// the way this virtual good is purchased
			);
	public static VirtualGood RES_CYAN_3 = new UpgradeVG(
			RES_CYAN_ID,					// ID of the good associated with upgrades
			RES_CYAN_4_ID,											// NEXT
			RES_CYAN_2_ID,													// PREVIOUS
			"142",										// name
			"143",								// description
			RES_CYAN_3_ID,										// item id
			new PurchaseWithVirtualItem(CREDIT_CURRENCY_ID, 14000)					// the way this virtual good is purchased
			);
	/// <summary>
	/// Same split as blue: 28200 credits, then 100 + 400 crystals.
	/// </summary>
	public static VirtualGood RES_CYAN_4 = new UpgradeVG(
			RES_CYAN_ID,					// ID of the good associated with upgrades
			RES_CYAN_5_ID,											// NEXT
			RES_CYAN_3_ID,													// PREVIOUS
			"142",										// name
			"143",								// description
			RES_CYAN_4_ID,										// item id
			new PurchaseWithVirtualItem(CRYSTAL_CURRENCY_ID, 100)					// the way this virtual good is purchased
			);
	public static VirtualGood RES_CYAN_5 = new UpgradeVG(
			RES_CYAN_ID,										// ID of the good associated with upgrades
			null,											// NEXT
			RES_CYAN_4_ID,													// PREVIOUS
			"142",										// name
			"143",								// description
			RES_CYAN_5_ID,										// item id
			new PurchaseWithVirtualItem(CRYSTAL_CURRENCY_ID, 400)					// the way this virtual good is purchased
			);

	/// <summary>
	/// Orange is the cheapest resource. Its credit part costs 800 + 1600 + 3200 + 14000 = 19600,
	/// and its crystal levels match the other colours.
	/// </summary>
	public static VirtualGood RES_ORANGE = new LifetimeVG(
			"144",										// name
			"145",								// description
			RES_ORANGE_ID,									// item id
			new PurchaseWithVirtualItem(CREDIT_CURRENCY_ID, 800)			// the way this virtual good is purchased
			);
	/// <summary>
	/// Orange level 1 costs half the 3200 of the other colours.
	/// </summary>
	public static VirtualGood RES_ORANGE_1 = new UpgradeVG(
			RES_ORANGE_ID,								// ID of the good associated with upgrades
			RES_ORANGE_2_ID,										// NEXT
			null,													// PREVIOUS
			"146",										// name
			"147",								// description
			RES_ORANGE_1_ID,										// item id
			new PurchaseWithVirtualItem(CREDIT_CURRENCY_ID, 1600)					// the way this virtual good is purchased
			);
	public static VirtualGood RES_ORANGE_2 = new UpgradeVG(
			RES_ORANGE_ID,					// ID of the good associated with upgrades
			RES_ORANGE_3_ID,											// NEXT
			RES_ORANGE_1_ID,													// PREVIOUS
			"146",										// name
			"147",								// description
			RES_ORANGE_2_ID,										// item id
			new PurchaseWithVirtualItem(CREDIT_CURRENCY_ID, 3200)					// the way this virtual good is purchased
			);
	public static VirtualGood RES_ORANGE_3 = new UpgradeVG(
			RES_ORANGE_ID,					// ID of the good associated with upgrades
			RES_ORANGE_4_ID,											// NEXT
			RES_ORANGE_2_ID,													// PREVIOUS
			"146",										// name
			"147",								// description
			RES_ORANGE_3_ID,										// item id
			new PurchaseWithVirtualItem(CREDIT_CURRENCY_ID, 14000)					// the way this virtual good is purchased
			);
	public static VirtualGood RES_ORANGE_4 = new UpgradeVG(
			RES_ORANGE_ID,					// ID of the good associated with upgrades
			RES_ORANGE_5_ID,											// NEXT
			RES_ORANGE_3_ID,													// PREVIOUS
			"146",										// name
			"147",								// description
			RES_ORANGE_4_ID,										// item id
			new PurchaseWithVirtualItem(CRYSTAL_CURRENCY_ID, 100)					// the way this virtual good is purchased
			);
	public static VirtualGood RES_ORANGE_5 = new UpgradeVG(
			RES_ORANGE_ID,										// ID of the good associated with upgrades
			null,											// NEXT
			RES_ORANGE_4_ID,													// PREVIOUS
			"146",										// name
			"147",								// description
			RES_ORANGE_5_ID,										// item id
			new PurchaseWithVirtualItem(CRYSTAL_CURRENCY_ID, 400)					// the way this virtual good is purchased
			);

	/// <summary>
	/// Ships are SingleUseVG goods, so they are held as a balance rather than a single permanent
	/// flag, and the same ship can be bought more than once. Prices: frog 2000, flee 40000, duck
	/// 50000, bumblebee 80000, arrow 100000 credits.
	/// </summary>
	public static VirtualGood SHIP_FROG = new SingleUseVG(
			"39",										// name
			"39",								// description
			SHIP_FROG_ID,									// item id
			new PurchaseWithVirtualItem(CREDIT_CURRENCY_ID, 2000)			// the way this virtual good is purchased
			);
	public static VirtualGood SHIP_FLEE = new SingleUseVG(
			"48",										// name
			"48",								// description
			SHIP_FLEE_ID,									// item id
			new PurchaseWithVirtualItem(CREDIT_CURRENCY_ID, 40000)			// the way this virtual good is purchased
			);
	public static VirtualGood SHIP_DUCK = new SingleUseVG(
			"47",										// name
			"47",								// description
			SHIP_DUCK_ID,									// item id
			new PurchaseWithVirtualItem(CREDIT_CURRENCY_ID, 50000)			// the way this virtual good is purchased
			);
	public static VirtualGood SHIP_ARROW = new SingleUseVG(
			"40",										// name
			"40",								// description
			SHIP_ARROW_ID,									// item id
			new PurchaseWithVirtualItem(CREDIT_CURRENCY_ID, 100000)			// the way this virtual good is purchased
			);
	public static VirtualGood SHIP_BUMBLEBEE = new SingleUseVG(
			"41",										// name
			"41",								// description
			SHIP_BUMBLEBEE_ID,									// item id
			new PurchaseWithVirtualItem(CREDIT_CURRENCY_ID, 80000)			// the way this virtual good is purchased
			);
	
	/// <summary>
	/// FameVG is a game-defined type; only its purchase argument follows the pattern of the goods
	/// above. The three packs cost 500, 1000 and 1500 credits.
	/// </summary>
	public static FameVG SMALL_FAME_PACK = new FameVG(3, "1", "1",
		SMALL_FAME_PACK_ID,
		new PurchaseWithVirtualItem(CREDIT_CURRENCY_ID, 500));
	
	public static FameVG MEDIUM_FAME_PACK = new FameVG(5, "1", "1",
		MEDIUM_FAME_PACK_ID,
		new PurchaseWithVirtualItem(CREDIT_CURRENCY_ID, 1000));
	
	public static FameVG LARGE_FAME_PACK = new FameVG(10, "1", "1",
		LARGE_FAME_PACK_ID,
		new PurchaseWithVirtualItem(CREDIT_CURRENCY_ID, 1500));
	
	/// <summary>
	/// Every generator uses the same prices: 2000 + 4000 + 8000 + 16000 = 30000 credits for the
	/// base and levels 1–3, then 200 + 400 crystals for levels 4 and 5.
	/// </summary>
	public static VirtualGood RES_GEN_BLUE = new LifetimeVG(
		"186",										// name
		"189",								// description
		RES_GEN_BLUE_ID,									// item id
		new PurchaseWithVirtualItem(CREDIT_CURRENCY_ID, 2000)			// the way this virtual good is purchased
		);
	/// <summary>
	/// Generator level prices double each step in credits: 4000, 8000, 16000.
	/// </summary>
	public static VirtualGood RES_GEN_BLUE_1 = new UpgradeVG(
		RES_GEN_BLUE_ID,								// ID of the good associated with upgrades
		RES_GEN_BLUE_2_ID,										// NEXT
		null,													// PREVIOUS
		"190",										// name
		"191",								// description
		RES_GEN_BLUE_1_ID,										// item id
		new PurchaseWithVirtualItem(CREDIT_CURRENCY_ID, 4000)					// the way this virtual good is purchased
		);
	public static VirtualGood RES_GEN_BLUE_2 = new UpgradeVG(
		RES_GEN_BLUE_ID,					// ID of the good associated with upgrades
		RES_GEN_BLUE_3_ID,											// NEXT
		RES_GEN_BLUE_1_ID,													// PREVIOUS
		"190",										// name
		"191",								// description
		RES_GEN_BLUE_2_ID,										// item id
		new PurchaseWithVirtualItem(CREDIT_CURRENCY_ID, 8000)					// the way this virtual good is purchased
		);
	public static VirtualGood RES_GEN_BLUE_3 = new UpgradeVG(
		RES_GEN_BLUE_ID,					// ID of the good associated with upgrades
		RES_GEN_BLUE_4_ID,											// NEXT
		RES_GEN_BLUE_2_ID,													// PREVIOUS
		"190",										// name
		"191",								// description
		RES_GEN_BLUE_3_ID,										// item id
		new PurchaseWithVirtualItem(CREDIT_CURRENCY_ID, 16000)					// the way this virtual good is purchased
		);
	/// <summary>
	/// The first generator level sold for crystals.
	/// </summary>
	public static VirtualGood RES_GEN_BLUE_4 = new UpgradeVG(
		RES_GEN_BLUE_ID,					// ID of the good associated with upgrades
		RES_GEN_BLUE_5_ID,											// NEXT
		RES_GEN_BLUE_3_ID,													// PREVIOUS
		"190",										// name
		"191",								// description
		RES_GEN_BLUE_4_ID,										// item id
		new PurchaseWithVirtualItem(CRYSTAL_CURRENCY_ID, 200)					// the way this virtual good is purchased
		);
	public static VirtualGood RES_GEN_BLUE_5 = new UpgradeVG(
		RES_GEN_BLUE_ID,										// ID of the good associated with upgrades
		null,											// NEXT
		RES_GEN_BLUE_4_ID,													// PREVIOUS
		"190",										// name
		"191",								// description
		RES_GEN_BLUE_5_ID,										// item id
		new PurchaseWithVirtualItem(CRYSTAL_CURRENCY_ID, 400)					// the way this virtual good is purchased
		);
	public static VirtualGood RES_GEN_RED = new LifetimeVG(
		"192",										// name
		"193",								// description
		RES_GEN_RED_ID,									// item id
		new PurchaseWithVirtualItem(CREDIT_CURRENCY_ID, 2000)			// the way this virtual good is purchased
		);
	/// <summary>
	/// Red-generator upgrades reuse description "191" from the blue generator; only the name
	/// differs between colours.
	/// </summary>
	public static VirtualGood RES_GEN_RED_1 = new UpgradeVG(
		RES_GEN_RED_ID,								// ID of the good associated with upgrades
		RES_GEN_RED_2_ID,										// NEXT
		null,													// PREVIOUS
		"194",										// name
		"191",								// description
		RES_GEN_RED_1_ID,										// item id
		new PurchaseWithVirtualItem(CREDIT_CURRENCY_ID, 4000)					// the way this virtual good is purchased
		);
	public static VirtualGood RES_GEN_RED_2 = new UpgradeVG(
		RES_GEN_RED_ID,					// ID of the good associated with upgrades
		RES_GEN_RED_3_ID,											// NEXT
		RES_GEN_RED_1_ID,													// PREVIOUS
		"194",										// name
		"191",								// description
		RES_GEN_RED_2_ID,										// item id
		new PurchaseWithVirtualItem(CREDIT_CURRENCY_ID, 8000)					// the way this virtual good is purchased
		);
	public static VirtualGood RES_GEN_RED_3 = new UpgradeVG(
		RES_GEN_RED_ID,					// ID of the good associated with upgrades
		RES_GEN_RED_4_ID,											// NEXT
		RES_GEN_RED_2_ID,													// PREVIOUS
		"194",										// name
		"191",								// description
		RES_GEN_RED_3_ID,										// item id
		new PurchaseWithVirtualItem(CREDIT_CURRENCY_ID, 16000)					// the way this virtual good is purchased
		);
	public static VirtualGood RES_GEN_RED_4 = new UpgradeVG(
		RES_GEN_RED_ID,					// ID of the good associated with upgrades
		RES_GEN_RED_5_ID,											// NEXT
		RES_GEN_RED_3_ID,													// PREVIOUS
		"194",										// name
		"191",								// description
		RES_GEN_RED_4_ID,										// item id
		new PurchaseWithVirtualItem(CRYSTAL_CURRENCY_ID, 200)					// the way this virtual good is purchased
		);
	public static VirtualGood RES_GEN_RED_5 = new UpgradeVG(
		RES_GEN_RED_ID,										// ID of the good associated with upgrades
		null,											// NEXT
		RES_GEN_RED_4_ID,													// PREVIOUS
		"194",										// name
		"191",								// description
		RES_GEN_RED_5_ID,										// item id
		new PurchaseWithVirtualItem(CRYSTAL_CURRENCY_ID, 400)					// the way this virtual good is purchased
		);
	public static VirtualGood RES_GEN_GREEN = new LifetimeVG(
		"195",										// name
		"196",								// description
		RES_GEN_GREEN_ID,									// item id
		new PurchaseWithVirtualItem(CREDIT_CURRENCY_ID, 2000)			// the way this virtual good is purchased
		);
	/// <summary>
	/// Same generator prices and description as red.
	/// </summary>
	public static VirtualGood RES_GEN_GREEN_1 = new UpgradeVG(
		RES_GEN_GREEN_ID,								// ID of the good associated with upgrades
		RES_GEN_GREEN_2_ID,										// NEXT
		null,													// PREVIOUS
		"197",										// name
		"191",								// description
		RES_GEN_GREEN_1_ID,										// item id
		new PurchaseWithVirtualItem(CREDIT_CURRENCY_ID, 4000)					// the way this virtual good is purchased
		);
	public static VirtualGood RES_GEN_GREEN_2 = new UpgradeVG(
		RES_GEN_GREEN_ID,					// ID of the good associated with upgrades
		RES_GEN_GREEN_3_ID,											// NEXT
		RES_GEN_GREEN_1_ID,													// PREVIOUS
		"197",										// name
		"191",								// description
		RES_GEN_GREEN_2_ID,										// item id
		new PurchaseWithVirtualItem(CREDIT_CURRENCY_ID, 8000)					// the way this virtual good is purchased
		);
	public static VirtualGood RES_GEN_GREEN_3 = new UpgradeVG(
		RES_GEN_GREEN_ID,					// ID of the good associated with upgrades
		RES_GEN_GREEN_4_ID,											// NEXT
		RES_GEN_GREEN_2_ID,													// PREVIOUS
		"197",										// name
		"191",								// description
		RES_GEN_GREEN_3_ID,										// item id
		new PurchaseWithVirtualItem(CREDIT_CURRENCY_ID, 16000)					// the way this virtual good is purchased
		);
	public static VirtualGood RES_GEN_GREEN_4 = new UpgradeVG(
		RES_GEN_GREEN_ID,					// ID of the good associated with upgrades
		RES_GEN_GREEN_5_ID,											// NEXT
		RES_GEN_GREEN_3_ID,													// PREVIOUS
		"197",										// name
		"191",								// description
		RES_GEN_GREEN_4_ID,										// item id
		new PurchaseWithVirtualItem(CRYSTAL_CURRENCY_ID, 200)					// the way this virtual good is purchased
		);
	public static VirtualGood RES_GEN_GREEN_5 = new UpgradeVG(
		RES_GEN_GREEN_ID,										// ID of the good associated with upgrades
		null,											// NEXT
		RES_GEN_GREEN_4_ID,													// PREVIOUS
		"197",										// name
		"191",								// description
		RES_GEN_GREEN_5_ID,										// item id
		new PurchaseWithVirtualItem(CRYSTAL_CURRENCY_ID, 400)					// the way this virtual good is purchased
		);
	public static VirtualGood RES_GEN_PURPLE = new LifetimeVG(
		"198",										// name
		"199",								// description
		RES_GEN_PURPLE_ID,									// item id
		new PurchaseWithVirtualItem(CREDIT_CURRENCY_ID, 2000)			// the way this virtual good is purchased
		);
	/// <summary>
	/// Same generator prices and description as red.
	/// </summary>
	public static VirtualGood RES_GEN_PURPLE_1 = new UpgradeVG(
		RES_GEN_PURPLE_ID,								// ID of the good associated with upgrades
		RES_GEN_PURPLE_2_ID,										// NEXT
		null,													// PREVIOUS
		"200",										// name
		"191",								// description
		RES_GEN_PURPLE_1_ID,										// item id
		new PurchaseWithVirtualItem(CREDIT_CURRENCY_ID, 4000)					// the way this virtual good is purchased
		);
	public static VirtualGood RES_GEN_PURPLE_2 = new UpgradeVG(
		RES_GEN_PURPLE_ID,					// ID of the good associated with upgrades
		RES_GEN_PURPLE_3_ID,											// NEXT
		RES_GEN_PURPLE_1_ID,													// PREVIOUS
		"200",										// name
		"191",								// description
		RES_GEN_PURPLE_2_ID,										// item id
		new PurchaseWithVirtualItem(CREDIT_CURRENCY_ID, 8000)					// the way this virtual good is purchased
		);
	public static VirtualGood RES_GEN_PURPLE_3 = new UpgradeVG(
		RES_GEN_PURPLE_ID,					// ID of the good associated with upgrades
		RES_GEN_PURPLE_4_ID,											// NEXT
		RES_GEN_PURPLE_2_ID,													// PREVIOUS
		"200",										// name
		"191",								// description
		RES_GEN_PURPLE_3_ID,										// item id
		new PurchaseWithVirtualItem(CREDIT_CURRENCY_ID, 16000)					// the way this virtual good is purchased
		);
	public static VirtualGood RES_GEN_PURPLE_4 = new UpgradeVG(
		RES_GEN_PURPLE_ID,					// ID of the good associated with upgrades
		RES_GEN_PURPLE_5_ID,											// NEXT
		RES_GEN_PURPLE_3_ID,													// PREVIOUS
		"200",										// name
		"191",								// description
		RES_GEN_PURPLE_4_ID,										// item id
		new PurchaseWithVirtualItem(CRYSTAL_CURRENCY_ID, 200)					// the way this virtual good is purchased
		);
	public static VirtualGood RES_GEN_PURPLE_5 = new UpgradeVG(
		RES_GEN_PURPLE_ID,										// ID of the good associated with upgrades
		null,											// NEXT
		RES_GEN_PURPLE_4_ID,													// PREVIOUS
		"200",										// name
		"191",								// description
		RES_GEN_PURPLE_5_ID,										// item id
		new PurchaseWithVirtualItem(CRYSTAL_CURRENCY_ID, 400)					// the way this virtual good is purchased
		);
	public static VirtualGood RES_GEN_CYAN = new LifetimeVG(
		"201",										// name
		"202",								// description
		RES_GEN_CYAN_ID,									// item id
		new PurchaseWithVirtualItem(CREDIT_CURRENCY_ID, 2000)			// the way this virtual good is purchased
		);
	/// <summary>
	/// Same generator prices and description as red.
	/// </summary>
	public static VirtualGood RES_GEN_CYAN_1 = new UpgradeVG(
		RES_GEN_CYAN_ID,								// ID of the good associated with upgrades
		RES_GEN_CYAN_2_ID,										// NEXT
		null,													// PREVIOUS
		"203",										// name
		"191",								// description
		RES_GEN_CYAN_1_ID,										// item id
		new PurchaseWithVirtualItem(CREDIT_CURRENCY_ID, 4000)					// the way this virtual good is purchased
		);
	public static VirtualGood RES_GEN_CYAN_2 = new UpgradeVG(
		RES_GEN_CYAN_ID,					// ID of the good associated with upgrades
		RES_GEN_CYAN_3_ID,											// NEXT
		RES_GEN_CYAN_1_ID,													// PREVIOUS
		"203",										// name
		"191",								// description
		RES_GEN_CYAN_2_ID,										// item id
		new PurchaseWithVirtualItem(CREDIT_CURRENCY_ID, 8000)					// the way this virtual good is purchased
		);
	public static VirtualGood RES_GEN_CYAN_3 = new UpgradeVG(
		RES_GEN_CYAN_ID,					// ID of the good associated with upgrades
		RES_GEN_CYAN_4_ID,											// NEXT
		RES_GEN_CYAN_2_ID,													// PREVIOUS
		"203",										// name
		"191",								// description
		RES_GEN_CYAN_3_ID,										// item id
		new PurchaseWithVirtualItem(CREDIT_CURRENCY_ID, 16000)					// the way this virtual good is purchased
		);
	public static VirtualGood RES_GEN_CYAN_4 = new UpgradeVG(
		RES_GEN_CYAN_ID,					// ID of the good associated with upgrades
		RES_GEN_CYAN_5_ID,											// NEXT
		RES_GEN_CYAN_3_ID,													// PREVIOUS
		"203",										// name
		"191",								// description
		RES_GEN_CYAN_4_ID,										// item id
		new PurchaseWithVirtualItem(CRYSTAL_CURRENCY_ID, 200)					// the way this virtual good is purchased
		);
	public static VirtualGood RES_GEN_CYAN_5 = new UpgradeVG(
		RES_GEN_CYAN_ID,										// ID of the good associated with upgrades
		null,											// NEXT
		RES_GEN_CYAN_4_ID,													// PREVIOUS
		"203",										// name
		"191",								// description
		RES_GEN_CYAN_5_ID,										// item id
		new PurchaseWithVirtualItem(CRYSTAL_CURRENCY_ID, 400)					// the way this virtual good is purchased
		);
	public static VirtualGood RES_GEN_ORANGE = new LifetimeVG(
		"204",										// name
		"205",								// description
		RES_GEN_ORANGE_ID,									// item id
		new PurchaseWithVirtualItem(CREDIT_CURRENCY_ID, 2000)			// the way this virtual good is purchased
		);
	/// <summary>
	/// Same generator prices and description as red.
	/// </summary>
	public static VirtualGood RES_GEN_ORANGE_1 = new UpgradeVG(
		RES_GEN_ORANGE_ID,								// ID of the good associated with upgrades
		RES_GEN_ORANGE_2_ID,										// NEXT
		null,													// PREVIOUS
		"206",										// name
		"191",								// description
		RES_GEN_ORANGE_1_ID,										// item id
		new PurchaseWithVirtualItem(CREDIT_CURRENCY_ID, 4000)					// the way this virtual good is purchased
		);
	public static VirtualGood RES_GEN_ORANGE_2 = new UpgradeVG(
		RES_GEN_ORANGE_ID,					// ID of the good associated with upgrades
		RES_GEN_ORANGE_3_ID,											// NEXT
		RES_GEN_ORANGE_1_ID,													// PREVIOUS
		"206",										// name
		"191",								// description
		RES_GEN_ORANGE_2_ID,										// item id
		new PurchaseWithVirtualItem(CREDIT_CURRENCY_ID, 8000)					// the way this virtual good is purchased
		);
	public static VirtualGood RES_GEN_ORANGE_3 = new UpgradeVG(
		RES_GEN_ORANGE_ID,					// ID of the good associated with upgrades
		RES_GEN_ORANGE_4_ID,											// NEXT
		RES_GEN_ORANGE_2_ID,													// PREVIOUS
		"206",										// name
		"191",								// description
		RES_GEN_ORANGE_3_ID,										// item id
		new PurchaseWithVirtualItem(CREDIT_CURRENCY_ID, 16000)					// the way this virtual good is purchased
		);
	public static VirtualGood RES_GEN_ORANGE_4 = new UpgradeVG(
		RES_GEN_ORANGE_ID,					// ID of the good associated with upgrades
		RES_GEN_ORANGE_5_ID,											// NEXT
		RES_GEN_ORANGE_3_ID,													// PREVIOUS
		"206",										// name
		"191",								// description
		RES_GEN_ORANGE_4_ID,										// item id
		new PurchaseWithVirtualItem(CRYSTAL_CURRENCY_ID, 200)					// the way this virtual good is purchased
		);
	public static VirtualGood RES_GEN_ORANGE_5 = new UpgradeVG(
		RES_GEN_ORANGE_ID,										// ID of the good associated with upgrades
		null,											// NEXT
		RES_GEN_ORANGE_4_ID,													// PREVIOUS
		"206",										// name
		"191",								// description
		RES_GEN_ORANGE_5_ID,										// item id
		new PurchaseWithVirtualItem(CRYSTAL_CURRENCY_ID, 400)					// the way this virtual good is purchased
		);

	/** Virtual Categories **/
	public static VirtualCategory HARD_CURRENCY_CATEGORY = new VirtualCategory(
			"Hard Currency",
			new List<string>(new string[]{
				NO_ADS_ID,
				CRYSTAL_MIN_PACK_ID,
				CRYSTAL_SMALL_PACK_ID,
				CRYSTAL_MEDIUM_PACK_ID,
				CRYSTAL_LARGE_PACK_ID,
				CRYSTAL_MAX_PACK_ID,
			})
			);
	/// <summary>
	/// Credit packs are grouped apart from the crystal packs and the real-money no-ads good.
	/// </summary>
	public static VirtualCategory SOFT_CURRENCY_CATEGORY = new VirtualCategory(
		"Soft Currency",
		new List<string>(new string[]{
			CREDIT_MIN_PACK_ID,
			CREDIT_SMALL_PACK_ID,
			CREDIT_MEDIUM_PACK_ID,
			CREDIT_LARGE_PACK_ID,
			CREDIT_MAX_PACK_ID,
		})
		);
	
	/// <summary>
	/// Categories list the first upgrade level of each chain, not the base good, so a later level
	/// is reached only through the NEXT links.
	/// </summary>
	public static VirtualCategory UPGRADES_CATEGORY = new VirtualCategory(
		"Upgrades",
		new List<string>(new string[]{
			DROP_MAGNET_1_ID,
			WPN_BASE_1_ID,
			WPN_MULTI_1_ID,
			WPN_ROCKET_1_ID,
			WPN_LASER_1_ID,
			WPN_MINE_1_ID,
			WPN_SHIELD_1_ID,
			WPN_BOMB_1_ID,
		})
		);
	/// <summary>
	/// Same pattern as upgrades: only level 1 of each resource chain is listed.
	/// </summary>
	public static VirtualCategory RESOURCES_CATEGORY = new VirtualCategory(
		"Resources",
		new List<string>(new string[] {
			RES_BLUE_1_ID,
			RES_RED_1_ID,
			RES_GREEN_1_ID,
			RES_PURPLE_1_ID,
			RES_CYAN_1_ID,
			RES_ORANGE_1_ID
		})
		);
	/// <summary>
	/// This list decides which ship ids the store groups under "Ships"; each id must be a good
	/// registered in GetGoods.
	/// </summary>
	public static VirtualCategory SHIPS_CATEGORY = new VirtualCategory(
		"Ships",
		new List<string>(new string[] {
			SHIP_FROG_ID, SHIP_FLEE_ID, SHIP_DUCK_ID, SHIP_ARROW_ID, SHIP_BUMBLEBEE_ID
		})
		);
	/// <summary>
	/// Same pattern: only level 1 of each generator chain is listed.
	/// </summary>
	public static VirtualCategory RESOURCE_GENERATOR_CATEGORY = new VirtualCategory(
		"Resource Generator",
		new List<string>(new string[] {
			RES_GEN_BLUE_1_ID,
			RES_GEN_RED_1_ID,
			RES_GEN_GREEN_1_ID,
			RES_GEN_PURPLE_1_ID,
			RES_GEN_CYAN_1_ID,
			RES_GEN_ORANGE_1_ID,
		})
		);
	
	/// <summary>
	/// SOOMLA compares this number with the one it stored on the device and rebuilds its saved
	/// catalogue when they differ. Raise it whenever an item, price, pack size, upgrade link or
	/// category changes, or devices keep serving the old catalogue.
	/// </summary>
	public int GetVersion() {
		return 15;
	}
	/// <summary>
	/// Both currencies must be registered here, because every pack and every
	/// PurchaseWithVirtualItem below refers to them by id.
	/// </summary>
	public VirtualCurrency[] GetCurrencies() {
		return new VirtualCurrency[] {CRYSTAL_CURRENCY, CREDIT_CURRENCY};
	}

	/// <summary>
	/// Every good built above must appear here once to be registered. An upgrade whose owning good
	/// or neighbour levels are missing from this array has nothing to link to. Item ids must also
	/// be unique across goods, currencies and packs together.
	/// </summary>
	public VirtualGood[] GetGoods() {
		return new VirtualGood[] { NO_ADS, DROP_MAGNET, DROP_MAGNET_1, DROP_MAGNET_2, DROP_MAGNET_3, DROP_MAGNET_4, DROP_MAGNET_5,
			WPN_BASE, WPN_BASE_1, WPN_BASE_2, WPN_BASE_3, WPN_BASE_4, WPN_BASE_5,
			WPN_LASER, WPN_LASER_1, WPN_LASER_2, WPN_LASER_3, WPN_LASER_4, WPN_LASER_5,
			WPN_MINE, WPN_MINE_1, WPN_MINE_2, WPN_MINE_3, WPN_MINE_4, WPN_MINE_5,
			WPN_MULTI, WPN_MULTI_1, WPN_MULTI_2, WPN_MULTI_3, WPN_MULTI_4, WPN_MULTI_5,
			WPN_BOMB, WPN_BOMB_1, WPN_BOMB_2, WPN_BOMB_3, WPN_BOMB_4, WPN_BOMB_5,
			WPN_SHIELD, WPN_SHIELD_1, WPN_SHIELD_2, WPN_SHIELD_3, WPN_SHIELD_4, WPN_SHIELD_5,
			WPN_ROCKET, WPN_ROCKET_1, WPN_ROCKET_2, WPN_ROCKET_3, WPN_ROCKET_4, WPN_ROCKET_5,
			RES_BLUE, RES_BLUE_1, RES_BLUE_2, RES_BLUE_3, RES_BLUE_4, RES_BLUE_5,
			RES_RED, RES_RED_1, RES_RED_2, RES_RED_3, RES_RED_4, RES_RED_5,
			RES_GREEN, RES_GREEN_1, RES_GREEN_2, RES_GREEN_3, RES_GREEN_4, RES_GREEN_5,
			RES_PURPLE, RES_PURPLE_1, RES_PURPLE_2, RES_PURPLE_3, RES_PURPLE_4, RES_PURPLE_5,
			RES_CYAN, RES_CYAN_1, RES_CYAN_2, RES_CYAN_3, RES_CYAN_4, RES_CYAN_5,
			RES_ORANGE, RES_ORANGE_1, RES_ORANGE_2, RES_ORANGE_3, RES_ORANGE_4, RES_ORANGE_5, SHIP_FROG, SHIP_FLEE, SHIP_DUCK, SHIP_ARROW,
			SHIP_BUMBLEBEE, SMALL_FAME_PACK, MEDIUM_FAME_PACK, LARGE_FAME_PACK,
			RES_GEN_BLUE, RES_GEN_BLUE_1, RES_GEN_BLUE_2, RES_GEN_BLUE_3, RES_GEN_BLUE_4, RES_GEN_BLUE_5,
			RES_GEN_RED, RES_GEN_RED_1, RES_GEN_RED_2, RES_GEN_RED_3, RES_GEN_RED_4, RES_GEN_RED_5,
			RES_GEN_GREEN, RES_GEN_GREEN_1, RES_GEN_GREEN_2, RES_GEN_GREEN_3, RES_GEN_GREEN_4, RES_GEN_GREEN_5,
			RES_GEN_PURPLE, RES_GEN_PURPLE_1, RES_GEN_PURPLE_2, RES_GEN_PURPLE_3, RES_GEN_PURPLE_4, RES_GEN_PURPLE_5,
			RES_GEN_CYAN, RES_GEN_CYAN_1, RES_GEN_CYAN_2, RES_GEN_CYAN_3, RES_GEN_CYAN_4, RES_GEN_CYAN_5,
			RES_GEN_ORANGE, RES_GEN_ORANGE_1, RES_GEN_ORANGE_2, RES_GEN_ORANGE_3, RES_GEN_ORANGE_4, RES_GEN_ORANGE_5
		};
	}

	/// <summary>
	/// Real-money crystal packs come first, then credit packs bought with crystals, then the
	/// fixed-amount crystal and credit packs. Each pack's currency id must match one of the
	/// currencies returned by GetCurrencies.
	/// </summary>
	public VirtualCurrencyPack[] GetCurrencyPacks() {
		return new VirtualCurrencyPack[] {MIN_PACK, SMALL_PACK, MEDIUM_PACK, LARGE_PACK, MAX_PACK,
			CREDIT_MIN_PACK, CREDIT_SMALL_PACK, CREDIT_MEDIUM_PACK, CREDIT_LARGE_PACK, CREDIT_MAX_PACK,
			SMALL_5_PACK,
			SMALL_10_PACK,
			SMALL_25_PACK,
			SMALL_50_PACK,
			SMALL_75_PACK,
			SMALL_100_PACK,
			SMALL_125_PACK,
			SMALL_150_PACK,
			SMALL_200_PACK,
			SMALL_250_PACK,
			SMALL_300_PACK,
			SMALL_400_PACK,
			CREDIT_SMALL_5_PACK,
			CREDIT_SMALL_10_PACK,
			CREDIT_SMALL_25_PACK,
			CREDIT_SMALL_50_PACK,
			CREDIT_SMALL_75_PACK,
			CREDIT_SMALL_100_PACK,
			CREDIT_SMALL_125_PACK,
			CREDIT_SMALL_150_PACK,
			CREDIT_SMALL_200_PACK,
			CREDIT_SMALL_250_PACK,
			CREDIT_SMALL_300_PACK,
			CREDIT_SMALL_400_PACK
		};
	}
	
	/// <summary>
	/// This order is the order the categories are handed to SOOMLA. Every id a category lists must
	/// belong to a good or pack registered above.
	/// </summary>
	public VirtualCategory[] GetCategories() {
		return new VirtualCategory[] { HARD_CURRENCY_CATEGORY, SOFT_CURRENCY_CATEGORY, UPGRADES_CATEGORY, RESOURCES_CATEGORY, SHIPS_CATEGORY, RESOURCE_GENERATOR_CATEGORY };
	}
}
