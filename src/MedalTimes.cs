/*
 * Maps a mountain and a medal to a qualifying time through a nested switch, with no state. Each
 * mountain lists three values that fall from bronze to gold, so a better medal needs a lower
 * number. Several mountains share one set: Eagle with Fox, Elk with Wolf, and Tiger with Bear.
 */
using UnityEngine;
public class MedalTimes
{
	public MedalTimes ()
	{
	}

	/// <summary>
	/// Any mountain or medal not handled falls through to the final return of 0; for example,
	/// Tutorial with Gold gives 120 and Tutorial with Silver gives 180.
	/// </summary>
	public static float QualifyingTime(Mountain mountain, Medal medal){

		switch(mountain){
		case Mountain.Tutorial:
			if(medal == Medal.Bronze){
				return 230;
			}else if(medal == Medal.Silver){
				return 180;
			}else if(medal == Medal.Gold){
				return 120;
			}
			break;
		case Mountain.Eagle:
			if(medal == Medal.Bronze){
				return 187;
			}else if(medal == Medal.Silver){
				return 133;
			}else if(medal == Medal.Gold){
				return 90;
			}
			break;
		case Mountain.Elk:
			if(medal == Medal.Bronze){
				return 285;
			}else if(medal == Medal.Silver){
				return 223;
			}else if(medal == Medal.Gold){
				return 175;
			}
			break;
		case Mountain.Tiger:
			if(medal == Medal.Bronze){
				return 200;
			}else if(medal == Medal.Silver){
				return 155;
			}else if(medal == Medal.Gold){
				return 100;
			}
			break;	
		case Mountain.Dragon:
			if(medal == Medal.Bronze){
				return 330;
			}else if(medal == Medal.Silver){
				return 280;
			}else if(medal == Medal.Gold){
				return 200;
			}
			break;
		case Mountain.Owl:
			if(medal == Medal.Bronze){
				return 214;
			}else if(medal == Medal.Silver){
				return 165;
			}else if(medal == Medal.Gold){
				return 110;
			}
			break;
		case Mountain.Fox:
			if(medal == Medal.Bronze){
				return 187;
			}else if(medal == Medal.Silver){
				return 133;
			}else if(medal == Medal.Gold){
				return 90;
			}
			break;
		case Mountain.Wolf:
			if(medal == Medal.Bronze){
				return 285;
			}else if(medal == Medal.Silver){
				return 223;
			}else if(medal == Medal.Gold){
				return 175;
			}
			break;
		case Mountain.Bear:
			if(medal == Medal.Bronze){
				return 200;
			}else if(medal == Medal.Silver){
				return 155;
			}else if(medal == Medal.Gold){
				return 100;
			}
			break;
		}
		return 0;
	}
};
