/*
 * Each frame, decides which racer this menu object stands for by shifting playerNumber by the ship
 * chosen in ship select. It then shows the texture captured in Start or one of differentTextures
 * to match.
 */
using UnityEngine;

public class ChangeTexture : MonoBehaviour {
	
	public int playerNumber; 
	public Texture[] differentTextures = new Texture[3];
	public Texture startTexture;
	public RacerCategory racerIdentity;
	void Start(){
		startTexture = renderer.material.mainTexture;
	}
	
	void LateUpdate () {
		int offsetP = playerNumber;
		switch (ShipSelectButton.shipSelected) {
		case RacerCategory.DOG:{offsetP = offsetP + 1;break;}   
		case RacerCategory.CAT:{offsetP = offsetP + 2;break;}
		case RacerCategory.BADGER:{offsetP = offsetP + 3;break;}
			
		default:
			break;
		}
		
		// Wraps into 0..Length, one slot more than there are textures, because slot 0 is the start
		// texture. For example, player 2 with CAT gives 4 % 4 = 0, which is MONKEY with the start
		// texture.
		offsetP = offsetP%(differentTextures.Length+1);
		switch (offsetP) {
		case 0:{racerIdentity = RacerCategory.MONKEY;break;}   
		case 1:{racerIdentity = RacerCategory.DOG;break;}
			case 2:{racerIdentity = RacerCategory.CAT;break;}
			case 3:{racerIdentity = RacerCategory.BADGER;break;}
			
		default:
			break;
		}
		if(offsetP == 0)
		renderer.material.mainTexture = startTexture;
		else
		renderer.material.mainTexture = differentTextures[offsetP-1];
	}
}
