/*
 * Shows a scrolling list of short player remarks on a fixed set of labels. Each Chat_ method adds
 * frame time to its own timer and, once the timer passes 25 seconds and the condition holds, adds
 * a line and resets that timer. Update runs the HP, stamina and battery checks itself, while
 * callers drive thirst and hunger by passing a level index and a colour. ClearChat sizes both
 * lists to the label count before any AddChat. AddChat drops the oldest line, and Update pushes a
 * blank line every 5 seconds so old remarks scroll away.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerChat : MonoBehaviour {
	
	public UILabel[] chatLables;
	
	private List<string> chatList;
	private List<Color> colList;
	/// <summary>
	/// Drives the 5-second blank line in Update; the other timers pace each kind of remark
	/// separately.
	/// </summary>
	private float timeCount = 0f;
	private float timeCount_thirst = 0f;
	private float timeCount_hunger = 0f;
	private float timeCount_hp = 0f;
	private float timeCount_stamina = 0f;
	private float timeCount_battery = 0f;

	private GameManager GM;

	void Start(){

		GM = GameObject.Find("GameManager").GetComponent<GameManager>();
		timeCount = 0f;
		timeCount_thirst = 0f;
		timeCount_hunger = 0f;
		timeCount_hp = 0f;
		timeCount_stamina = 0f;
		timeCount_battery = 0f;
		ClearChat();		
	}
	

    public void Chat_Thirst(int index, Color col){
		
		// This timer advances only on frames when a caller invokes this method.
		timeCount_thirst += Time.deltaTime;
		
		// Index 0 is the most urgent level. Any index outside 0 to 3 adds nothing and leaves the
		// timer running past 25, so the next call with a valid index speaks at once.
		if( timeCount_thirst > 25f){
			switch ( index ) {
				case 3 :
					AddChat("Something to drink would be nice",col);
	                timeCount_thirst = 0f;
					break;
				case 2:
					AddChat("I'm getting a bit thirsty now",col);
	                timeCount_thirst = 0f;
					break;
				case 1:
					AddChat("Getting really thirsty!",col);
	                timeCount_thirst = 0f;
					break;
				case 0:
					AddChat("Dying of thirst!",col);
	                timeCount_thirst = 0f;
					break;
			}
		}
	}
	
	
    public void Chat_Hunger(int index, Color col){
		
		timeCount_hunger += Time.deltaTime;
		
		if( timeCount_hunger > 25f) { 
			switch ( index ) {
				case 3:
					AddChat("I could use a bit of food",col);
	                timeCount_hunger = 0f;
					break;
				case 2:
					AddChat("Getting a bit hungry",col);
	                timeCount_hunger = 0f;
					break;
				case 1:
					AddChat("Getting really hungry!",col);
	                timeCount_hunger = 0f;
					break;
				case 0:
					AddChat("I'm Starving to Death!",col);
	                timeCount_hunger = 0f;
					break;
			}
		}
	}
	
	
	public void Chat_Hp(){
		
		timeCount_hp += Time.deltaTime;
		
		// The timer keeps growing while hp is at or above 33.33, so the remark appears on the
		// first frame hp drops below that value once 25 seconds have passed.
		if( timeCount_hp > 25f && GM.playerInfo.stats.hp < 33.33f){
			AddChat("Need healing!",Color.yellow);
	        timeCount_hp = 0f;
		}
						
	}

	
	public void Chat_Stamina(){
		
		timeCount_stamina += Time.deltaTime;
		
		if( timeCount_stamina > 25f && GM.playerInfo.stats.stamina < 33.33f){
			AddChat("Running out of stamina",Color.yellow);
	        timeCount_stamina = 0f;
		}

	}

	
	public void Chat_Battery(){
		
		timeCount_battery += Time.deltaTime;
		
		// A battery value of exactly 0 gives no remark; only values between 0 and 20 do.
		if( timeCount_battery > 25f && GM.playerInfo.stats.battery > 0f && GM.playerInfo.stats.battery < 20f){
			AddChat("Battery is running out of energy",Color.yellow);
	        timeCount_battery = 0f;
		}

	}

	
	
	public void ClearChat(){
		chatList = new List<string>();
		colList = new List<Color>();
		
		// Seeds one empty line per label and keeps each label's current colour, so both lists stay
		// exactly as long as chatLables.
		for(int i=0; i<chatLables.Length; i++){
			chatLables[i].text = string.Empty;
			colList.Add(chatLables[i].color);
			chatList.Add(string.Empty);
		}
	}
	
	public void AddChat(string chatContent, Color col){
		// Removing one entry and adding one keeps both lists at a fixed length. The oldest line
		// sits at index 0 and the newest goes to the last label.
		chatList.RemoveAt(0);
		chatList.Add(chatContent);
		colList.RemoveAt(0);
		colList.Add(col);
	}
	
	void Update(){
		
		Chat_Hp();
		Chat_Stamina();
		Chat_Battery();
		
		
		for(int i=0; i<chatList.Count; i++){
			UILabel lb = chatLables[i];
			lb.text = chatList[i];
			// Only RGB comes from the stored colour; the label's own alpha is kept.
			lb.color = new Color(colList[i].r,colList[i].g,colList[i].b,lb.color.a); 
		}
		
		timeCount += Time.deltaTime;
		// A blank line every 5 seconds moves everything up one label. With four labels and no
		// other remarks, a line leaves after about 20 seconds.
		if (timeCount > 5){
			timeCount = 0f;
			AddChat(string.Empty, Color.white);
		}
	}
}
