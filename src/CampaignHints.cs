/*
 * Holds the campaign's hint text as a fixed static table and serves it through range-checked
 * lookups. A CampaignHint is one icon id plus a caption and a body, a CampaignLevelHints wraps the
 * hints for one level, and CampaignHints.list keeps one such wrapper per level, with index 0 as
 * the first level. The static field initializer builds the table once and every caller shares it.
 * The four static getters take a zero-based level number and a zero-based hint number, and return
 * 0 or string.Empty instead of throwing on a bad request, so a caller can loop hint numbers from
 * zero up to GetLevelHintCount.
 */
using UnityEngine;
using System;

/// <summary>
/// One hint entry made of plain public fields with no validation. Serializable lets Unity store and
/// show these fields when a CampaignHint sits in a serialized field or array of a component; the
/// static table below is not stored that way, because Unity does not serialize static fields.
/// Nothing in this file changes an entry after construction, but the fields are public and
/// writable, so code holding a reference, including one reached through CampaignHints.list, can
/// change the shared table for every later lookup.
/// </summary>
[System.Serializable]
public class CampaignHint
{
	
	// Constructor takes all required arguments

	public CampaignHint( int iconId, string caption, string content )
	{
		// Stores the arguments as given; a null caption or content stays null, and the getters
		// would then return that null, since they substitute string.Empty only for out-of-range
		// indexes.
		this.iconId  = iconId;
		this.caption = caption;
		this.content = content;
	}

	/// <summary>
	/// Every level's first hint uses an id that, across the whole table, always appears with the
	/// same MAP line (26 with TEMPLE RUINS, 33 with SATTELITE), so a new level on an existing map
	/// keeps that pairing by reusing the map's id. Id 0 is a real entry here (level index 2, hint
	/// 3), so a 0 from GetHintIconId cannot by itself show that the request was rejected.
	/// </summary>
	public int    iconId;                                                                           //Icon id from amGUIElements's texture (will be drawed in Center)
	/// <summary>
	/// Captions carry their own layout: a leading newline or a blank line between words (as in the
	/// Change / Target caption) places the text by hand, and nothing in this file trims or reflows
	/// it. Every caption in the table is non-empty, which is what lets string.Empty from
	/// GetHintCaption mark a rejected request.
	/// </summary>
	public string caption;                                                                          //Caption of the hint
	/// <summary>
	/// Body text is wrapped by hand with embedded newlines, padding spaces and words split across
	/// lines with a hyphen (ne- / cessary), so editing a hint means re-breaking its lines manually,
	/// because no code here rewraps it. Level-summary bodies share one pattern: MAP, GAMETYPE,
	/// ENEMIES and VICTORY CONDITIONS lines, each set off by a line holding only a space.
	/// </summary>
	public string content;                                                                          //Content of the hint message
	
}                                                                                                   //Hint class

/// <summary>
/// Groups the hints for one level; the array order is the hint number the getters use. In every
/// level the first element is the level summary, followed by any weapon, bonus or game-mode hints
/// that the level introduces.
/// </summary>
[System.Serializable]
public class CampaignLevelHints
{
	
	// Constructor takes all required arguments

	public CampaignLevelHints( CampaignHint[] list )
	{
		// Keeps the caller's array itself, so the inner arrays are exactly the ones written in the
		// initializer below. The getters read .list.Length with no null check on this field, so an
		// entry built with a null array would throw there.
		this.list = list;
	}

	/// <summary>
	/// Hint counts per level index in the table: 10 at 0, 3 at 1, 4 at 2, 5 at 3, 2 at 4, 5, 6 and
	/// 14, and 1 at every other index up to 31. No level is empty, so GetLevelHintCount returns at
	/// least 1 for any index from 0 to 31.
	/// </summary>
	public CampaignHint[] list;                                                                     //List of hints
	
}                                                                                                   //Level hint class

//hint array for all campaign levels, for the purposes of this demo project i've enterend all the hints on a single class's static array.

[System.Serializable]
public class CampaignHints
{
	/// <summary>
	/// Thirty-two entries, indexes 0 to 31, one per campaign level in play order: the entry at
	/// index n carries the caption for level n + 1, so index 0 reads 1st level and index 31 reads
	/// 32th level. The getters bound levelNumber with the literal 32 rather than list.Length, so
	/// the literal and the entry count must change together: an entry added at index 32 would be
	/// unreachable through them, and a bound above the real length would let list[levelNumber]
	/// throw. The field is public, static and not readonly, so assigning a new array replaces the
	/// table for every caller at once.
	/// </summary>
	public static CampaignLevelHints[] list = new CampaignLevelHints[]                              //Static list of hints for all campaign levels
	{
	//HINTS FOR WIN LEVEL (1) ------------------------------------------------------------------------------            
		new CampaignLevelHints(new CampaignHint[]                                                   //Add level hint
		{
			new CampaignHint( 26, "\n  1st level", " MAP: TEMPLE RUINS \n "                         //Hint about the level
			                                           + "\n GAMETYPE: DEATHMATCH \n "
			                                           + "\n ENEMIES: 2 \n "
			                                           + "\n VICTORY CONDITIONS: 5 FRAGS" ),
			
			new CampaignHint( 4,  "\n  Moving", " To move in the game use the left \n"							//Hint about moving
			                                  + " joystick" ),
			
			new CampaignHint( 5,  "\n Shooting", " The aiming is automatic and points " 						//Hint about shooting
			                                  + "\n" + " at the nearest target. To  shoot " 
			                                  + "\n" + " tap the bottom right part of the "
			                                  + "\n" + " screen" ),
			
			new CampaignHint( 9,  "  Change \n\n  Target  ", " If there  are some  targets within \n" 		//Hint about auto guidance
			                                                + " the  sighting  zone,  and  you  need \n"
			                                                + " to change the target detected by \n"
			                                                + " the auto guidance, the target can \n"
			                                                + " be   changed   by   sliding  vertically \n"
			                                                + " over the bottom right part of the \n"
			                                                + " screen" ),
			
			new CampaignHint( 6,  "  Change \n\n  Weapon  ", " To change  weapons  you can press \n"  		//Hint about changing weapons
			                                                + " the button  representing  the ne- \n"
			                                                + " cessary   weapon  located   at  the \n"
			                                                + " top of the screen, or you can slide \n"
			                                                + " horizontally over  the bottom right \n"
			                                                + " part   of  the  screen  to   choose \n"
			                                                + " among the  types of weapon  avail- \n"
			                                                + " able to you" ),
			
			new CampaignHint( 11, "\n Handgun ", " The handgun is your basic weapon \n" 	 					//Handgun description
			                                  + " and it  does  not  need  any ammu- \n"
			                                  + " nition.  Low power and low rate of \n"
			                                  + " fire offset the unlimited reserve" ),
			
			new CampaignHint( 12, "\n  Minigun  ", " The minigun is the most rapid-firing \n" 				//Minigun description
			                                      + " weapon in the  game  able  to shoot \n"
			                                      + " with direct pointing. Due to its high \n"
			                                      + " rate of  fire the  minigun is rather \n"
			                                      + " deadly weapon, the  only significant \n"
			                                      + " disadvantage of the minigun is that \n"
			                                      + " it uses up its ammunition very fast" ),
			
			new CampaignHint( 10, "\nAmmunition ", " Ammunition - all weapons, except for \n"				//Hint about ammo
			                                      + " the  handgun, need  the  ammunition \n"
			                                      + " appropriate  for each weapon type. \n"
			                                      + " The number  of  ammunition  to each \n"
			                                      + " player's weapon  type  is  shown  on \n"
			                                      + " the screen as a  bar under  a rele- \n"
			                                      + " vant weapon" ),
			
			new CampaignHint( 21, "   Death \n\n   Match ", "The Death Match is a game mode whe- \n"		//Hint about deathmatch gametype
			                                               + "re everyone  plays  for  themselves, \n"
			                                               + "the  goal   is  to   destroy  as  many \n"
			                                               + "enemies as  possible, a  player  recei- \n"
			                                               + "ves  one  frag per  each enemy killed. \n"
			                                               + "Whonever  is  the  first  to  get  the \n"
			                                               + "score  indicated at the beginning  of \n"
			                                               + "the game will win" ),
			
			new CampaignHint( 2,  "First-aid \n\n     Kit ", "   The first-aid  kit  will restore  a \n"	//Bonus description
			                                              + "   certain  number of  health units \n"
			                                              + "   but without exceeding  the maxi- \n"
			                                              + "   mum" )			
		}),		
		//HINTS FOR WIN LEVEL (2) ------------------------------------------------------------------------------	
		new CampaignLevelHints(new CampaignHint[]                                                   //Add level hint           
		{			
			new CampaignHint( 26, "\n  2nd level", " MAP: TEMPLE RUINS \n " 				 		//Hint about the level
			                                            + "\n GAMETYPE: DEATHMATCH \n "
			                                            + "\n ENEMIES: 2 \n "
			                                            + "\n VICTORY CONDITIONS: 3 MINUTES" ),
			
			new CampaignHint( 14, "Grenade \n\nLauncher", " The grenade  launcher shoots gre- \n"			//Grenade launcher description
		                                                + " nades at arching  trajectory,  and \n"
		                                                + " this  allows you to throw  grenades \n"
			                                            + " over medium sized obstacles. In or- \n"
			                                            + " der to  ensure target  kill, you ne- \n"
			                                            + " ed to accurately observe  specific \n"
			                                            + " distance to the target" ),
			
			new CampaignHint( 8,  "\n   Armor", " The armor gives a  certain amount \n"						//Armor description
	                                          + " of armor units to the player. Whe- \n"
			                                  + " never the player  suffers any in- \n"
	                                          + " juries,  at  first  the  armor units \n"
			                                  + " will be taken away, and  after they \n"
			                                  + " run out, the health units will start \n"
			                                  + " decreasing" )	
		}),
		//HINTS FOR WIN LEVEL (3) ------------------------------------------------------------------------------
		new CampaignLevelHints(new CampaignHint[]                                                   //Add level hint
		{			
			new CampaignHint( 29, "\n  3rd level", " MAP: RIVERBED \n "                             //Hint about the level
			                                           + "\n GAMETYPE: TEAM DEATHMATCH \n "
			                                           + "\n ENEMIES: 2 \n "
		                                               + "\n VICTORY CONDITIONS: 15 FRAGS" ),
			
			new CampaignHint( 22, "\n     TDM", " The Team Death Match is a team ga- \n"				//TDM mode description
			                                    + " me mode, and, as in the Death Match \n" 
			                                    + " mode, in order  to win  the team has \n"
			                                    + " to  earn  certain  amount of  frags \n"
			                                    + " awarded  for  destroying  the ene- \n"
			                                    + " mies balls. The frags  earned by the \n"
			                                    + " members  of one  team  will be  added \n"
			                                    + " together" ),
			
			new CampaignHint( 15, "Missle \n\nLauncher", " The  missile  launcher   sets   off  a \n"	    //Missle launcher description
			                                           + " heavy   missile  at  grazing  trajec- \n"
			                                           + " tory. When  a  missile  hits the  ene- \n"
			                                           + " my, it will destroy the enemy in most \n"
			                                           + " cases.   The  disadvantage  is  that \n"
			                                           + " missiles  have   low   speed.   So  the \n"
			                                           + " enemy  with  prompt   reaction  may \n"
			                                           + " successfully  dodge the missile" ),
			
			new CampaignHint( 0,  "\n     Ram", "  When you get this bonus you can \n"						//Ram bonus description
			                                + "  ram  your opponents  and  cause \n"
			                                + "  a certain  amount of damages to \n"
			                                + "  them with each ram strike" )
		}),	
		//HINTS FOR WIN LEVEL (4) ------------------------------------------------------------------------------
		new CampaignLevelHints(new CampaignHint[]                                                   //Add level hint	
		{			
			new CampaignHint( 31, "\n  4th level", " MAP: OLD MINE \n "					 			//Hint about the level
			                                         + "\n GAMETYPE: DOMINATION \n "
			                                         + "\n ENEMIES: 2 \n "
		                                             + "\n VICTORY CONDITIONS: 50 POINTS" ),
			
			new CampaignHint( 13, "\n Shotgun", " The shotgun  fires several  bullets \n"				//Shotgun description
			                                  + " deviating from the  shooter  with a \n"
			                                  + " particular radius.  Its wide field of \n"
			                                  + " destruction  allows you  to  fire at \n"
			                                  + " random and kill multiple  targets  at \n"
			                                  + " once.  One  of its  disadvantages is \n"
			                                  + " the low rate of fire" ),
			
			new CampaignHint( 23, "\nDomination", " The Domination  is a  team game mode \n"				//Domination mode description
			                                    + " where the points  are awarded  for \n"
			                                    + " taking  control over  special positi- \n"
			                                    + " ons located  on the map. To  win, the \n"
			                                    + " team needs to be first  to get  the \n"
			                                    + " specified amount of points" ),
			
			new CampaignHint( 1,  "     Evil \n\n   Power", "  When  you  get  this  bonus,  the \n"     //EvilPower bonus description
			                                               + "  power of your weapon will tempo- \n"
			                                               + "  rarily double" ),
			
			new CampaignHint( 7,  "   Divine \n\n   Shield", " The  Divine Shield  will stay effective \n" //DivineShield bonus description
			                                                + " around  the  player  for  some  time \n"
			                                                + " adsorbing 50 percent of the dama- \n"
			                                                + " ges  caused  to  the  player  during \n"
			                                                + " that period of time" )
		}),
		//HINTS FOR WIN LEVEL (5) ------------------------------------------------------------------------------ 
		new CampaignLevelHints(new CampaignHint[]                                                   //Add level hint
		{			
			new CampaignHint( 26, "\n  5th level", " MAP: TEMPLE RUINS \n "							//Hint about the level
			                                           + "\n GAMETYPE: DEATHMATCH \n "
			                                           + "\n ENEMIES: 3 \n "
		                                               + "\n VICTORY CONDITIONS: 15 FRAGS" ),
			
			new CampaignHint( 18, "  Plasma \n\n  Cannon", " The  plasma cannon  fires a slow but \n"	//Plasma cannon description
			                                              + " very powerful single shot that, af- \n"
			                                              + " ter  coming into a  contact with any \n"
			                                              + " surface,  will explode  covering a big \n"
			                                              + " radius. If  you  shoot  the  wall  you \n"
			                                              + " can   destroy   the   enemy  that  is \n"
			                                              + " hiding around the corner" )
		}),
		//HINTS FOR WIN LEVEL (6) ------------------------------------------------------------------------------
		new CampaignLevelHints(new CampaignHint[]                                                   //Add level hint
		{			
			new CampaignHint( 31, "\n  6th level", " MAP: OLD MINE \n "					 			//Hint about the level
			                                         + "\n GAMETYPE: TEAM DEATHMATCH \n "
			                                         + "\n ENEMIES: 2 \n "
		                                             + "\n VICTORY CONDITIONS: 25 FRAGS" ),
			
			new CampaignHint( 17, "  Gravity \n\n    Gun", " The  gravity  gun  fires shots that \n"    //Gravity gun description
			                                              + " can break through all walls regard- \n"
			                                              + " less  of their  heights or width. This \n"
			                                              + " weapon  is not  very powerful but it \n"
			                                              + " is extremely difficult to take cover \n"
			                                              + " from.  This  is  an  excellent  weapon \n"
			                                              + " for  any  player and  any game mode" )
		}),
		//HINTS FOR WIN LEVEL (7) ------------------------------------------------------------------------------	
		new CampaignLevelHints(new CampaignHint[]                                                   //Add level hint
		{			
			new CampaignHint( 29, "\n  7th level", " MAP: RIVERBED \n "					 			//Hint about the level
			                                         + "\n GAMETYPE: DEATHMATCH \n "
			                                         + "\n ENEMIES: 4 \n "
		                                             + "\n VICTORY CONDITIONS: \n 20 FRAGS"
			                                         + " OR 10 MINUTES" ),
			
			new CampaignHint( 16, "    Acid \n\n  Cannon", "The  acid cannon shoots  at arching \n"     //Acid cannon description
			                                               + "trajectory  allowing  you  to  deliver \n"
			                                               + "splashes of acid over  medium  sized \n"
			                                               + "obstacles.  A  splash   of   acid  falls \n"
			                                               + "on the ground and creates a puddle \n"
			                                               + "that   can   stay   there   for  some \n"
			                                               + "time.  Anyone  who  steps  into  such \n"
			                                               + "puddle will be injured" )
		}),
		//HINTS FOR WIN LEVEL (8) ------------------------------------------------------------------------------
		new CampaignLevelHints(new CampaignHint[]                                                   //Add level hint	
		{			
			new CampaignHint( 26, "\n  8th level", " MAP: TEMPLE RUINS \n "							//Hint about the level
			                                           + "\n GAMETYPE: DOMINATION \n "
			                                           + "\n ENEMIES: 2 \n "
		                                               + "\n VICTORY CONDITIONS: 150 POINTS ")
		}),	
		//HINTS FOR WIN LEVEL (9) ------------------------------------------------------------------------------
		new CampaignLevelHints(new CampaignHint[]                                                   //Add level hint
		{			
			new CampaignHint( 29, "\n  9th level", " MAP: RIVERBED \n "					 			//Hint about the level
			                                         + "\n GAMETYPE: TEAM DEATHMATCH \n "
			                                         + "\n ENEMIES: 3 \n "
		                                             + "\n VICTORY CONDITIONS: 30 FRAGS ")
		}),
		//HINTS FOR WIN LEVEL (10) ------------------------------------------------------------------------------
		new CampaignLevelHints(new CampaignHint[]                                                   //Add level hint
		{			
			new CampaignHint( 31, "\n  10th level", " MAP: OLD MINE \n "					 		    //Hint about the level
			                                            + "\n GAMETYPE: DEATHMATCH \n "
			                                            + "\n ENEMIES: 4 \n "
		                                                + "\n VICTORY CONDITIONS: 20 FRAGS ")
		}),
		//HINTS FOR WIN LEVEL (11) ------------------------------------------------------------------------------
		new CampaignLevelHints(new CampaignHint[]                                                   //Add level hint
		{			
			new CampaignHint( 29, "\n  11th level", " MAP: RIVERBED \n "					 		    //Hint about the level
			                                            + "\n GAMETYPE: DOMINATION \n "
			                                            + "\n ENEMIES: 3 \n "
		                                                + "\n VICTORY CONDITIONS: 5 MINUTES ")
		}),
		//HINTS FOR WIN LEVEL (12) ------------------------------------------------------------------------------
		new CampaignLevelHints(new CampaignHint[]                                                   //Add level hint
		{			
			new CampaignHint( 31, "\n  12th level", " MAP: OLD MINE \n "					 		    //Hint about the level
			                                            + "\n GAMETYPE: DEATHMATCH \n "
			                                            + "\n ENEMIES: 4 \n "
		                                                + "\n VICTORY CONDITIONS: 20 FRAGS ")
		}),
		//HINTS FOR WIN LEVEL (13) ------------------------------------------------------------------------------
		new CampaignLevelHints(new CampaignHint[]                                                   //Add level hint
		{			
			new CampaignHint( 28, "\n  13th level", " MAP: SPACE STATION \n "                       //Hint about the level
			                                           + "\n GAMETYPE: DEATHMATCH \n "
			                                           + "\n ENEMIES: 3 \n "
		                                               + "\n VICTORY CONDITIONS: 15 FRAGS ")
		}),
		//HINTS FOR WIN LEVEL (14) ------------------------------------------------------------------------------
		new CampaignLevelHints(new CampaignHint[]                                                   //Add level hint
		{			
			new CampaignHint( 27, "\n  14th level", " MAP: MANSION \n "	                            //Hint about the level
			                                           + "\n GAMETYPE: DOMINATION \n "
			                                           + "\n ENEMIES: 3 \n "
		                                               + "\n VICTORY CONDITIONS: 200 POINTS ")
		}),
		//HINTS FOR WIN LEVEL (15) ------------------------------------------------------------------------------
		new CampaignLevelHints(new CampaignHint[]                                                   //Add level hint
		{			
			new CampaignHint( 32, "\n  15th level", " MAP: DEEP FOREST \n "	      		            //Hint about the level
			                                           + "\n GAMETYPE: DEATHMATCH \n "
			                                           + "\n ENEMIES: 5 \n "
		                                               + "\n VICTORY CONDITIONS: 25 FRAGS " ),
			
			new CampaignHint( 3,  "\n Teleport", "The teleport will  instantly take you \n" 			//Teleport bonus description
			                                   + "to another point of the level, which \n"
			                                   + "is  the  exit  point. Exit  point is not \n"
			                                   + "indicated on the field " )
		}),
		//HINTS FOR WIN LEVEL (16) ------------------------------------------------------------------------------
		new CampaignLevelHints(new CampaignHint[]                                                   //Add level hint
		{			
			new CampaignHint( 30, "\n  16th level", " MAP: OFFICE CELLS \n "                        //Hint about the level
			                                            + "\n GAMETYPE: TEAM DEATHMATCH \n "
			                                            + "\n ENEMIES: 3 \n "
		                                                + "\n VICTORY CONDITIONS: 40 FRAGS ")
		}),
		//HINTS FOR WIN LEVEL (17) ------------------------------------------------------------------------------
		new CampaignLevelHints(new CampaignHint[]                                                   //Add level hint
		{			
			new CampaignHint( 28, "\n  17th level", " MAP: SPACE STATION \n "                       //Hint about the level
			                                           + "\n GAMETYPE: DOMINATION \n "
			                                           + "\n ENEMIES: 2 \n "
		                                               + "\n VICTORY CONDITIONS: 250 POINTS ")
		}),
		//HINTS FOR WIN LEVEL (18) ------------------------------------------------------------------------------
		new CampaignLevelHints(new CampaignHint[]                                                   //Add level hint
		{			
			new CampaignHint( 27, "\n  18th level", " MAP: MANSION \n "	                            //Hint about the level
			                                           + "\n GAMETYPE: DEATHMATCH \n "
			                                           + "\n ENEMIES: 5 \n "
		                                               + "\n VICTORY CONDITIONS: 25 FRAGS ")
		}),
		//HINTS FOR WIN LEVEL (19) ------------------------------------------------------------------------------
		new CampaignLevelHints(new CampaignHint[]                                                   //Add level hint
		{			
			new CampaignHint( 32, "\n  19th level", " MAP: DEEP FOREST \n "	      		            //Hint about the level
			                                           + "\n GAMETYPE: TEAM DEATHMATCH \n "
			                                           + "\n ENEMIES: 3 \n "
		                                               + "\n VICTORY CONDITIONS: 7 MINUTES " )
		}),
		//HINTS FOR WIN LEVEL (20) ------------------------------------------------------------------------------
		new CampaignLevelHints(new CampaignHint[]                                                   //Add level hint
		{			
			new CampaignHint( 30, "\n  20th level", " MAP: OFFICE CELLS \n "                        //Hint about the level
			                                            + "\n GAMETYPE: DEATHMATCH \n "
			                                            + "\n ENEMIES: 5 \n "
		                                                + "\n VICTORY CONDITIONS: 30 FRAGS ")
		}),
		//HINTS FOR WIN LEVEL (21) ------------------------------------------------------------------------------
		new CampaignLevelHints(new CampaignHint[]                                                   //Add level hint
		{			
			new CampaignHint( 28, "\n  21th level", " MAP: SPACE STATION \n "                       //Hint about the level
			                                           + "\n GAMETYPE: TEAM DEATHMATCH \n "
			                                           + "\n ENEMIES: 3 \n "
		                                               + "\n VICTORY CONDITIONS: 40 FRAGS ")
		}),
		//HINTS FOR WIN LEVEL (22) ------------------------------------------------------------------------------
		new CampaignLevelHints(new CampaignHint[]                                                   //Add level hint
		{			
			new CampaignHint( 27, "\n  22th level", " MAP: MANSION \n "	                            //Hint about the level
			                                           + "\n GAMETYPE: DEATHMATCH \n "
			                                           + "\n ENEMIES: 3 \n "
		                                               + "\n VICTORY CONDITIONS: "
			                                           + "\n 30 FRAGS OR 15 MINUTES ")
		}),
		//HINTS FOR WIN LEVEL (23) ------------------------------------------------------------------------------
		new CampaignLevelHints(new CampaignHint[]                                                   //Add level hint
		{			
			new CampaignHint( 32, "\n  23th level", " MAP: DEEP FOREST \n "	      		            //Hint about the level
			                                           + "\n GAMETYPE: DEATHMATCH \n "
			                                           + "\n ENEMIES: 5 \n "
		                                               + "\n VICTORY CONDITIONS: 10 MINUTES " )
		}),
		//HINTS FOR WIN LEVEL (24) ------------------------------------------------------------------------------
		new CampaignLevelHints(new CampaignHint[]                                                   //Add level hint
		{			
			new CampaignHint( 30, "\n  24th level", " MAP: OFFICE CELLS \n "                        //Hint about the level
			                                            + "\n GAMETYPE: DOMINATION \n "
			                                            + "\n ENEMIES: 3 \n "
		                                                + "\n VICTORY CONDITIONS: 300 POINTS ")
		}),
		//HINTS FOR WIN LEVEL (25) ------------------------------------------------------------------------------
		new CampaignLevelHints(new CampaignHint[]                                                   //Add level hint
		{			
			new CampaignHint( 28, "\n  25th level", " MAP: SPACE STATION \n "                       //Hint about the level
			                                           + "\n GAMETYPE: DEATHMATCH \n "
			                                           + "\n ENEMIES: 4 \n "
		                                               + "\n VICTORY CONDITIONS: 20 FRAGS ")
		}),
		//HINTS FOR WIN LEVEL (26) ------------------------------------------------------------------------------
		new CampaignLevelHints(new CampaignHint[]                                                   //Add level hint
		{			
			new CampaignHint( 27, "\n  26th level", " MAP: MANSION \n "	                            //Hint about the level
			                                           + "\n GAMETYPE: TEAM DEATHMATCH \n "
			                                           + "\n ENEMIES: 3 \n "
		                                               + "\n VICTORY CONDITIONS: 50 FRAGS ")
		}),
		//HINTS FOR WIN LEVEL (27) ------------------------------------------------------------------------------
		new CampaignLevelHints(new CampaignHint[]                                                   //Add level hint
		{			
			new CampaignHint( 32, "\n  27th level", " MAP: DEEP FOREST \n "	      		            //Hint about the level
			                                           + "\n GAMETYPE: DOMINATION \n "
			                                           + "\n ENEMIES: 3 \n "
		                                               + "\n VICTORY CONDITIONS: "
			                                           + "\n 400 POINT OR 15 MINUTES " )
		}),
		//HINTS FOR WIN LEVEL (28) ------------------------------------------------------------------------------
		new CampaignLevelHints(new CampaignHint[]                                                   //Add level hint
		{			
			new CampaignHint( 30, "\n  28th level", " MAP: OFFICE CELLS \n "                        //Hint about the level
			                                            + "\n GAMETYPE: DEATHMATCH \n "
			                                            + "\n ENEMIES: 3 \n "
		                                                + "\n VICTORY CONDITIONS: 30 FRAGS ")
		}),
		//HINTS FOR WIN LEVEL (29) ------------------------------------------------------------------------------
		new CampaignLevelHints(new CampaignHint[]                                                   //Add level hint
		{			
			new CampaignHint( 33, "\n  29th level", " MAP: SATTELITE \n "	                            //Hint about the level
			                                           + "\n GAMETYPE: DEATHMATCH \n "
			                                           + "\n ENEMIES: 3 \n "
		                                               + "\n VICTORY CONDITIONS: "
			                                           + "\n 20 FRAGS OR 15 MINUTES ")
		}),
		//HINTS FOR WIN LEVEL (30) ------------------------------------------------------------------------------
		new CampaignLevelHints(new CampaignHint[]                                                   //Add level hint
		{			
			new CampaignHint( 33, "\n  30th level", " MAP: SATTELITE \n "	                            //Hint about the level
			                                           + "\n GAMETYPE: DEATHMATCH \n "
			                                           + "\n ENEMIES: 5 \n "
		                                               + "\n VICTORY CONDITIONS: 30 FRAGS ")
		}),
		//HINTS FOR WIN LEVEL (31) ------------------------------------------------------------------------------
		new CampaignLevelHints(new CampaignHint[]                                                   //Add level hint
		{			
			new CampaignHint( 33, "\n  31th level", " MAP: SATTELITE \n "	                            //Hint about the level
			                                           + "\n GAMETYPE: TEAM DEATHMATCH \n "
			                                           + "\n ENEMIES: 4 \n "
		                                               + "\n VICTORY CONDITIONS: 70 FRAGS ")
		}),
		//HINTS FOR WIN LEVEL (32) ------------------------------------------------------------------------------
		new CampaignLevelHints(new CampaignHint[]                                                   //Add level hint
		{			
			new CampaignHint( 33, "\n  32th level", " MAP: SATTELITE \n "	                            //Hint about the level
			                                           + "\n GAMETYPE: DOMINATION \n "
			                                           + "\n ENEMIES: 4 \n "
		                                               + "\n VICTORY CONDITIONS: 500 POINTS ")
		}),
	};	
	
	//Return amount of hints to given level number
	public static int GetLevelHintCount( int levelNumber )
	{
		// Returns the number of hints for a zero-based level index, or 0 when the index is outside
		// 0..31 or the entry is null. The && chain short-circuits, so list[levelNumber] is read
		// only after both bounds pass, and for -1 or 32 it stops before indexing. Worked values: 0
		// gives 10, 1 gives 3, 14 gives 2, 31 gives 1, 32 gives 0. Because no level in the table
		// is empty, a result of 0 means the level number was rejected.
		return (levelNumber >= 0 && levelNumber < 32 && list[ levelNumber ] != null) ? list[ levelNumber ].list.Length : 0;
	}	
	
	//Get icon id for given hint
	public static int GetHintIconId( int levelNumber, int hintNumber )
	{
		// Checks both indexes before reading, in short-circuit order: level bounds, then the entry
		// for null, then the hint number against that level's own array length, so a hint number
		// valid for one level can be rejected for another. Worked values: (0, 0) gives 26, (0, 9)
		// gives 2 from the first-aid kit hint, (0, 10) fails the hint bound and gives 0, (2, 3)
		// gives a stored 0, and (1, 3) gives 0 because level index 1 has only three hints.
		return (	  levelNumber >= 0 && levelNumber < 32
		            && list[ levelNumber ] != null
		            && hintNumber >= 0 && hintNumber < list[ levelNumber ].list.Length )
		          ? list[ levelNumber ].list[ hintNumber ].iconId : 0;
	}
	
	//Get caption for given hint
	public static String GetHintCaption( int levelNumber, int hintNumber )
	{
		// Runs the same checks as GetHintIconId and returns the stored caption. For (0, 0) the
		// result is a newline, two spaces and 1st level; for (0, 10) or (32, 0) it is
		// string.Empty. Because every stored caption is non-empty, comparing the result with
		// string.Empty is enough to detect a rejected request.
		return ( levelNumber >= 0 && levelNumber < 32
		         && list[ levelNumber ] != null
		         && hintNumber >= 0 && hintNumber < list[ levelNumber ].list.Length )
		       ? list[ levelNumber ].list[ hintNumber ].caption : string.Empty;
	}	
	
	//Get content for given hint
	public static String GetHintContent( int levelNumber, int hintNumber )
	{
		// Runs the same index checks again and returns the hint body. For (1, 0) the text begins
		// with MAP: TEMPLE RUINS and ends with VICTORY CONDITIONS: 3 MINUTES; for (1, 3) it is
		// string.Empty, since level index 1 has three hints. All four getters repeat the same
		// condition, so a change to the bounds or to the null handling has to be made in each of
		// them to keep them agreeing on which requests are valid.
		return ( levelNumber >= 0 && levelNumber < 32
		         && list[ levelNumber ] != null
		         && hintNumber >= 0 && hintNumber < list[ levelNumber ].list.Length )
		       ? list[ levelNumber ].list[ hintNumber ].content : string.Empty;
	}	
	
}
