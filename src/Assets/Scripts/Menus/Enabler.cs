/*
 * Switches the menu between sets of ship buttons. It calls setAvailable(true) on toEnable and
 * setAvailable(false) on toDisable, hides buttonOff with a flicker, resets
 * ShipSelectButton.selected to (0,0) and plays playAnimation on the main camera. finishThatEnablin
 * is a separate second step that shows buttonOn with a flicker.
 */
using UnityEngine;

public class Enabler : MonoBehaviour {
	public ShipSelectButton[] toEnable = new ShipSelectButton[4];
	public ShipSelectButton[] toDisable = new ShipSelectButton[4];
	public MainMenu buttonOn;
	public MainMenu buttonOff;
	public 	string playAnimation = "";
	
	private bool blah;
	
	public virtual void doThatEnablin(){
		 int i = 0;
		 while (i<toEnable.Length) {
			ShipSelectButton en = toEnable[i] as ShipSelectButton;
			en.setAvailable(true);
			i+=1;
		}
		
		i = 0;
		while (i<toDisable.Length) {
			ShipSelectButton dis = toDisable[i] as ShipSelectButton;
			dis.setAvailable(false);
			i+=1;
		}
		
		buttonOff.setVisible(false);
		buttonOff.flicker();
		ShipSelectButton.selected.x = 0;
		ShipSelectButton.selected.y = 0;
		
		GameObject.Find("Main Camera").animation.Play(playAnimation,PlayMode.StopAll);
	}
	
	public virtual void finishThatEnablin(){
		buttonOn.setVisible(true);
		buttonOn.flicker();
	}
	

}
