/*
 * Plays the game's background music and sound effects from one component that other code drives
 * through static flags rather than method calls. Start loads the "Sound" and "music" settings from
 * PlayerPrefs and writes each key as 1 if it is absent. Each frame, Update checks the flags, plays
 * the matching clip when the "Sound" setting is 1, and resets the flag, so setting a flag once
 * gives one sound. Music runs on parent_audio and child_audio, and playSceneMusic picks the clips
 * by the loaded scene's name whenever SoundChange is set false.
 */
using UnityEngine;

public class SoundHandler : MonoBehaviour {
	
	/// <summary>
	/// Both values mirror PlayerPrefs after Start, where 1 means on. Update and playSceneMusic read
	/// PlayerPrefs directly and do not use these fields.
	/// </summary>
	public static int Sound = 1;
	public static int music= 1;
	/// <summary>
	/// These clips are assigned in the Inspector. Each effect clip below is paired with an is-flag
	/// further down that triggers it.
	/// </summary>
	public AudioClip home_bg;
	public AudioClip ingame_bg;
	public AudioClip ingame_bg_2;
	
	public AudioClip story_sound;
	
	public AudioClip ButtonClick;
	public AudioClip Button_popup;
	public AudioClip levelComplete;
	public AudioClip levelFailed;
	
	public AudioClip loading_fill_comp;
	public AudioClip loading_fill_continue;
	
	public AudioClip level_pmp_star1;
	public AudioClip level_pmp_star2;
	public AudioClip level_pmp_star3;
	
	public AudioClip close_prompt;
	public AudioClip open_prompt;
	
	public AudioClip amount_transfer;
	public AudioClip treasure_box;
	public AudioClip upgrade_item;
	public AudioClip item_refill_counter;
	
	public AudioClip wrong_touch;
	public AudioClip customer_voice_good;
	public AudioClip customer_voice_angry;
	public AudioClip microwave_sound;
	
	public AudioClip thief_catch;
	public AudioClip shopping_cart_sound;
	public AudioClip dustbin_sound;
	public AudioClip hand_full_sound;
	
	public AudioClip female_hi;
	public AudioClip female_bye;
	public AudioClip female_waiting;
	
	public AudioClip male_hi;
	public AudioClip male_bye;
	public AudioClip male_waiting;
	
	public AudioClip female_angry;
	public AudioClip male_angry;
	
	
	
	/// <summary>
	/// Each flag is set true to queue its clip, and Update plays the clip on the next frame and
	/// resets the flag. From isloading_fill_comp onward the flags form one else-if chain, so only
	/// the first set flag in that chain is handled per frame and the others wait for later frames.
	/// </summary>
	public static bool isButtonClick;
	public static bool isButton_popup;
	public static bool islevelComplete;
	public static bool islevelFailed;
	
	public static bool isloading_fill_comp;
	public static bool isloading_fill_continue;
	
	public static bool islevel_pmp_star1;
	public static bool islevel_pmp_star2;
	public static bool islevel_pmp_star3;
	
	public static bool isclose_prompt;
	public static bool isopen_prompt;
	
	public static bool isamount_transfer;
	public static bool istreasure_box;
	public static bool isupgrade_item;
	public static bool isitem_refill_counter;
	
	public static bool iswrong_touch;
	public static bool iscustomer_voice_good;
	public static bool iscustomer_voice_angry;
	public static bool ismicrowave_sound;
	
	public static bool isthief_catch;
	public static bool isshopping_cart_sound;
	public static bool isdustbin;
	public static bool ishand_full;
	
	public static bool isfemale_hi;
	public static bool isfemale_bye;
	public static bool isfemale_waiting;
	
	public static bool ismale_hi;
	public static bool ismale_bye;
	public static bool ismale_waiting;
	
	public static bool isfemale_angry;
	public static bool ismale_angry;
	
	
	/// <summary>
	/// SoundChange works inverted: setting it false makes the next Update set it back to true and
	/// call playSceneMusic. The other two flags request the level complete and level failed
	/// stingers.
	/// </summary>
	public static bool SoundChange;
	public static bool SoundChange_levelcomp;
	public static bool SoundChange_fail;
	public static bool sound_off;
	
	/// <summary>
	/// parent_audio carries the main background track. child_audio carries either a stinger or, in
	/// gameplay scenes, a quiet second music layer.
	/// </summary>
	public AudioSource parent_audio;
	public AudioSource child_audio;
	
	/// <summary>
	/// When this is true, the next Update clears parent_audio's clip and resets the flag.
	/// </summary>
	public static bool stop_sound;
	// Use this for initialization
	void Start () {
		stop_sound = false;
		sound_off = false;
		SoundChange = true;
		SoundChange_levelcomp = false;
		SoundChange_fail = false;
		if(!PlayerPrefs.HasKey("Sound")){
			PlayerPrefs.SetInt("Sound",1);
		}
		else{
			Sound = PlayerPrefs.GetInt("Sound");
		}
		if(!PlayerPrefs.HasKey("music")){
			PlayerPrefs.SetInt("music",1);
		}
		else{
			music = PlayerPrefs.GetInt("music");
		}
		
	}
	
	// Update is called once per frame
	void Update () {
		
		if(stop_sound){
			parent_audio.clip = null;
			stop_sound= false;
		}
		// The music refresh runs before the stingers below. If both are requested in the same
		// frame, the stinger's 0.2 on parent_audio overrides the 1.0 that playSceneMusic sets.
		if(!SoundChange)
		{
			SoundChange = true;
			playSceneMusic();
		}
		
		
		if(SoundChange_levelcomp){
			// The music is ducked to 0.2 so the stinger at 1.0 stands out, and it stays at 0.2
			// until playSceneMusic sets it back. The stinger replaces whatever child_audio held,
			// including the gameplay music layer. The flag is cleared even when sound is off, so
			// the request is not replayed later.
			if(PlayerPrefs.HasKey("Sound") && PlayerPrefs.GetInt("Sound") == 1){

				parent_audio.volume = 0.2f;
				child_audio.clip = levelComplete;
				child_audio.volume = 1.0f;
				child_audio.Play();
				child_audio.loop = false;
			}
			SoundChange_levelcomp = false;
		}
		if(SoundChange_fail){
			if(PlayerPrefs.HasKey("Sound")&& PlayerPrefs.GetInt("Sound") == 1){

				parent_audio.volume = 0.2f;
				child_audio.clip = levelFailed;
				child_audio.volume = 1.0f;
				child_audio.Play();
				child_audio.loop = false;
			}
			SoundChange_fail = false;
		}
		// Button click and popup are checked apart from the chain below, so they can play in the
		// same frame as one chained effect. Their flag is reset only when the "Sound" key exists;
		// without the key the request stays pending.
		if(isButtonClick){
			if(PlayerPrefs.HasKey("Sound")){
				if(PlayerPrefs.GetInt("Sound")==1){
					// audio is the AudioSource on this GameObject. PlayOneShot lets several
					// effects overlap instead of replacing each other's clip.
					audio.PlayOneShot(ButtonClick,1.0f);
				}
				isButtonClick = false;
			}
		}
		if(isButton_popup){
			if(PlayerPrefs.HasKey("Sound")){
				if(PlayerPrefs.GetInt("Sound")==1){
					audio.PlayOneShot(Button_popup,1.0f);
				}
				isButton_popup = false;
			}
		}
		if(isloading_fill_comp){
			if(PlayerPrefs.HasKey("Sound")){
				if(PlayerPrefs.GetInt("Sound")==1){
					audio.PlayOneShot(loading_fill_comp,1.0f);
				}
				isloading_fill_comp = false;
			}
		}
		else if(isloading_fill_continue)
		{
			if(PlayerPrefs.HasKey("Sound")){
				if(PlayerPrefs.GetInt("Sound")==1){
					audio.volume = 1.0f;
					audio.clip = loading_fill_continue;
					audio.loop = true;
					audio.Play();
				}
				isloading_fill_continue = false;
			}
		}
		else if(islevel_pmp_star1){
			if(PlayerPrefs.HasKey("Sound")){
				if(PlayerPrefs.GetInt("Sound")==1){
					audio.PlayOneShot(level_pmp_star1,1.0f);
				}
				islevel_pmp_star1 = false;
			}
		}
		else if(islevel_pmp_star2){
			if(PlayerPrefs.HasKey("Sound")){
				if(PlayerPrefs.GetInt("Sound")==1){
					audio.PlayOneShot(level_pmp_star2,1.0f);
				}
				islevel_pmp_star2 = false;
			}
		}
		else if(islevel_pmp_star3){
			if(PlayerPrefs.HasKey("Sound")){
				if(PlayerPrefs.GetInt("Sound")==1){
					audio.PlayOneShot(level_pmp_star3,1.0f);
				}
				islevel_pmp_star3 = false;
			}
		}
		else if(isclose_prompt){
			if(PlayerPrefs.HasKey("Sound")){
				if(PlayerPrefs.GetInt("Sound")==1){
					audio.PlayOneShot(close_prompt,1.0f);
				}
				isclose_prompt = false;
			}
		}
		else if(isopen_prompt){
			if(PlayerPrefs.HasKey("Sound")){
				if(PlayerPrefs.GetInt("Sound")==1){
					audio.PlayOneShot(open_prompt,1.0f);
				}
				isopen_prompt = false;
			}
		}
		else if(isamount_transfer){
			if(PlayerPrefs.HasKey("Sound")){
				if(PlayerPrefs.GetInt("Sound")==1){
					audio.PlayOneShot(amount_transfer,1.0f);
				}
				isamount_transfer = false;
			}
		}
		else if(istreasure_box){
			if(PlayerPrefs.HasKey("Sound")){
				if(PlayerPrefs.GetInt("Sound")==1){
					audio.PlayOneShot(treasure_box,1.0f);
				}
				istreasure_box = false;
			}
		}
		else if(isupgrade_item){
			if(PlayerPrefs.HasKey("Sound")){
				if(PlayerPrefs.GetInt("Sound")==1){
					audio.PlayOneShot(upgrade_item,1.0f);
				}
				isupgrade_item = false;
			}
		}
		else if(isitem_refill_counter){
			if(PlayerPrefs.HasKey("Sound")){
				if(PlayerPrefs.GetInt("Sound")==1){
					audio.PlayOneShot(item_refill_counter,1.0f);
				}
				isitem_refill_counter = false;
			}
		}
		else if(iswrong_touch){
			if(PlayerPrefs.HasKey("Sound")){
				if(PlayerPrefs.GetInt("Sound")==1){
					audio.PlayOneShot(wrong_touch,1.0f);
				}
				iswrong_touch = false;
			}
		}
		else if(iscustomer_voice_good){
			if(PlayerPrefs.HasKey("Sound")){
				if(PlayerPrefs.GetInt("Sound")==1){
					audio.PlayOneShot(customer_voice_good,1.0f);
				}
				iscustomer_voice_good = false;
			}
		}
		else if(iscustomer_voice_angry){
			if(PlayerPrefs.HasKey("Sound")){
				if(PlayerPrefs.GetInt("Sound")==1){
					audio.PlayOneShot(customer_voice_angry,1.0f);
				}
				iscustomer_voice_angry = false;
			}
		}
		else if(ismicrowave_sound){
			if(PlayerPrefs.HasKey("Sound")){
				if(PlayerPrefs.GetInt("Sound")==1){
					audio.PlayOneShot(microwave_sound,1.0f);
				}
				ismicrowave_sound = false;
			}
		}
		else if(isthief_catch){
			if(PlayerPrefs.HasKey("Sound")){
				if(PlayerPrefs.GetInt("Sound")==1){
					// This clip plays at 0.5, the only chained effect that is not played at 1.0.
					audio.PlayOneShot(thief_catch,0.5f);
				}
				isthief_catch = false;
			}
		}
		else if(isshopping_cart_sound){
			if(PlayerPrefs.HasKey("Sound")){
				if(PlayerPrefs.GetInt("Sound")==1){
					audio.PlayOneShot(shopping_cart_sound,1.0f);
				}
				isshopping_cart_sound = false;
			}
		}
		else if(isdustbin){
			if(PlayerPrefs.HasKey("Sound")){
				if(PlayerPrefs.GetInt("Sound")==1){
					audio.PlayOneShot(dustbin_sound,1.0f);
				}
				isdustbin = false;
			}
		}
		else if(ishand_full){
			if(PlayerPrefs.HasKey("Sound")){
				if(PlayerPrefs.GetInt("Sound")==1){
					audio.PlayOneShot(hand_full_sound,1.0f);
				}
				ishand_full = false;
			}
		}
		else if(isfemale_hi){
			if(PlayerPrefs.HasKey("Sound")){
				if(PlayerPrefs.GetInt("Sound")==1){
					audio.PlayOneShot(female_hi,1.0f);
				}
				isfemale_hi = false;
			}
		}
		else if(isfemale_bye){
			if(PlayerPrefs.HasKey("Sound")){
				if(PlayerPrefs.GetInt("Sound")==1){
					audio.PlayOneShot(female_bye,1.0f);
				}
				isfemale_bye = false;
			}
		}
		else if(isfemale_waiting){
			if(PlayerPrefs.HasKey("Sound")){
				if(PlayerPrefs.GetInt("Sound")==1){
					audio.PlayOneShot(female_waiting,1.0f);
				}
				isfemale_waiting = false;
			}
		}
		else if(ismale_hi){
			if(PlayerPrefs.HasKey("Sound")){
				if(PlayerPrefs.GetInt("Sound")==1){
					audio.PlayOneShot(male_hi,1.0f);
				}
				ismale_hi = false;
			}
		}
		else if(ismale_bye){
			if(PlayerPrefs.HasKey("Sound")){
				if(PlayerPrefs.GetInt("Sound")==1){
					audio.PlayOneShot(male_bye,1.0f);
				}
				ismale_bye = false;
			}
		}
		else if(ismale_waiting){
			if(PlayerPrefs.HasKey("Sound")){
				if(PlayerPrefs.GetInt("Sound")==1){
					audio.PlayOneShot(male_waiting,1.0f);
				}
				ismale_waiting = false;
			}
		}
		else if(isfemale_angry){
			if(PlayerPrefs.HasKey("Sound")){
				if(PlayerPrefs.GetInt("Sound")==1){
					audio.PlayOneShot(female_angry,1.0f);
				}
				isfemale_angry = false;
			}
		}
		else if(ismale_angry){
			if(PlayerPrefs.HasKey("Sound")){
				if(PlayerPrefs.GetInt("Sound")==1){
					audio.PlayOneShot(male_angry,1.0f);
				}
				ismale_angry = false;
			}
		}
		
	}
	/// <summary>
	/// Picks the background music by scene name. Playback restarts only when parent_audio does not
	/// already hold the compared clip, so repeated calls in the same scene do not restart the
	/// track. In the home, story and gameplay branches, a "music" setting other than 1 clears both
	/// sources' clips instead.
	/// </summary>
	void playSceneMusic(){
		if(Application.loadedLevelName == "engine"){
			if(PlayerPrefs.HasKey("music")){
				if(PlayerPrefs.GetInt("music") == 1){
					if(parent_audio.clip != home_bg){
						child_audio.clip = null;
						parent_audio.volume = 1.0f;
						parent_audio.clip = null;
						parent_audio.loop = true;
						parent_audio.Play();
					}
				}
			}
			else{
				child_audio.clip = null;
				parent_audio.clip = null;
			}
		}
		else if(Application.loadedLevelName == "home"){
			if(PlayerPrefs.HasKey("music")){
				if(PlayerPrefs.GetInt("music") == 1){
					if(parent_audio.clip != home_bg){
						child_audio.clip = null;
						parent_audio.volume = 1.0f;
						parent_audio.clip = home_bg;
						parent_audio.loop = true;
						parent_audio.Play();
					}
				}
				else{
					child_audio.clip = null;
					parent_audio.clip = null;
				}
			}
		}
		else if(Application.loadedLevelName == "story"){
			// Story music leaves child_audio as it is, while the home branch clears it first.
			if(PlayerPrefs.HasKey("music")){
				if(PlayerPrefs.GetInt("music") == 1){
					if(parent_audio.clip != story_sound){
						parent_audio.volume = 1.0f;
						parent_audio.clip = story_sound;
						parent_audio.loop = true;
						parent_audio.Play();
					}
				}
				else{
					child_audio.clip = null;
					parent_audio.clip = null;
				}
			}
		}
		else{
			// Any other scene counts as gameplay. ingame_bg_2 plays at full volume on
			// parent_audio, and ingame_bg loops underneath on child_audio at 0.05, which is one
			// twentieth of full volume.
			if(PlayerPrefs.HasKey("music")){
				if(PlayerPrefs.GetInt("music") == 1){
					if(parent_audio.clip != ingame_bg){
						parent_audio.volume = 1.0f;
						parent_audio.clip = ingame_bg_2;
						parent_audio.loop = true;
						parent_audio.Play();
						child_audio.volume = 0.05f;
						child_audio.clip = ingame_bg;
						child_audio.loop = true;
						child_audio.Play();
					}
				}
				else{
					child_audio.clip = null;
					parent_audio.clip = null;
				}
			}
		}
	}
	/// <summary>
	/// These Unity callbacks have empty bodies, so disabling the component or loading a scene does
	/// nothing here. Music changes come only through SoundChange.
	/// </summary>
	void OnDisable(){
	}
	void OnLevelWasLoaded(){
	}
}
