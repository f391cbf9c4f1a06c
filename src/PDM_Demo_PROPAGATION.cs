/*
 * Runs a demo through an immediate-mode overlay: Start clones the first PROJECTILES template into
 * the scene, and the Respawn, Back and Next buttons in OnGUI destroy that clone and clone another
 * template by index. After each spawn, components under the clone are looked up and cached, and
 * their settings are copied into CURRENT_ mirror fields. A settings panel, chosen by the value of
 * PROJECTILES_COUNTER, feeds each slider from its mirror and writes the result to both the mirror
 * and the component on every call. Switching mode removes the clone, switches off the effect
 * groups and shows Nebula.
 */
using UnityEngine;
using Nordarex.PDM;

public class PDM_Demo_PROPAGATION : MonoBehaviour {
	
	// Game object to hide
    public GameObject Colliders_to_hide;
    /// <summary>
    /// When the Background button is pressed, this object's active state is flipped and the main
    /// camera's clear flags are set to match: solid color while it is hidden, skybox while it is
    /// shown. A null reference hides that button entirely.
    /// </summary>
    public GameObject Setting_to_hide;

    //Target for Phoenix to stalk
    public GameObject Phoenix;
	public GameObject Phoenix_BODY;

	/// <summary>
	/// Recorded once in Start from the main camera's position and Euler angles.
	/// </summary>
	private Vector3 Camera_init_transform_position;
	private Vector3 Camera_init_transform_rotation;


    /// <summary>
    /// Added to the base width of 70 pixels for the top projectile button and its Effect label, and
    /// truncated to int. A value of 30 gives a 100-pixel button.
    /// </summary>
    public float Slide_left;
	
	//Gameobjects that will hold the particle effect
	public GameObject Leaf_floor; 
	/// <summary>
	/// Leaf_floor, this object, Flammables and Conductors are deactivated on entering the Nebula
	/// view, and this class never reactivates them.
	/// </summary>
	public GameObject GlobalPropagate;
    public GameObject Flammables; 
    public GameObject Conductors;
	public GameObject SUN;
	
	//MODES
	
	public GameObject[] AURAS; 
	public int AURA_COUNTER;//Act as a counter so as to traverse the mode
	public Texture AURAS_Texture;
	
	/// <summary>
	/// Like the other effect arrays here, every entry is deactivated when the Nebula view is
	/// entered.
	/// </summary>
	public GameObject[] SWORDS; 
	public int SWORD_COUNTER;
	public Texture SWORD_Texture;
	
	/// <summary>
	/// Templates for the spawned effects. Each spawn activates one entry, clones it and deactivates
	/// it again, so the templates stay hidden and only the clone is seen. Start indexes entry 0, so
	/// the array needs at least one entry.
	/// </summary>
	public GameObject[] PROJECTILES; 
	/// <summary>
	/// Matched to PROJECTILES by index. After each spawn, the entry whose index equals the spawned
	/// template's index is shown and every other entry is hidden.
	/// </summary>
	public GameObject[] PROJECTILE_NAMES; 
	/// <summary>
	/// Index of the template that Next will spawn, which is one past the shown template, with
	/// wraparound. After Start it is 1 while template 0 is shown; after Next from the last index it
	/// is 0 while the last template is shown. The settings panel compares against this value, so a
	/// test for 16 there means template 15 is on screen.
	/// </summary>
	public int PROJECTILES_COUNTER;
	public Texture PROJECTILES_Texture;
	
	public GameObject[] SPLINES; 
	public int SPLINES_COUNTER;
	public Texture SPLINES_Texture;
	
	public GameObject[] FIELDS; 
	public int FIELDS_COUNTER;
	public Texture FIELDS_Texture;
	
	public GameObject[] FLOWS; 
	public int FLOWS_COUNTER;
	public Texture FLOWS_Texture;
	
	public GameObject[] SHIELDS; 
	public int SHIELDS_COUNTER;
	public Texture SHIELDS_Texture;
	
	public GameObject[] SKINNED_MESH; 
	public int SKINNED_MESH_COUNTER;
	public Texture SKINNED_MESH_Texture;

	public GameObject[] VORTEXES; 
	public int VORTEXES_COUNTER;
	public Texture VORTEXES_Texture;

	public GameObject[] WEATHER; 
	public int WEATHER_COUNTER;
	public Texture WEATHER_Texture;
	
	public GameObject[] PARTICLE_PAINT; 
	public int PARTICLE_PAINT_COUNTER;
	public Texture PARTICLE_PAINT_Texture;

	public GameObject[] IMAGE; 
	public int IMAGE_COUNTER;
	public Texture IMAGE_Texture;

	
	/// <summary>
	/// The clone currently in the scene. Each spawn destroys the previous clone before
	/// instantiating the next, and leaving projectile mode destroys it as well.
	/// </summary>
	private GameObject SPHERE;
	
	private SplinerP SPLINE_SPLINER;
	
	/// <summary>
	/// Deactivated together with the effect arrays on entering the Nebula view.
	/// </summary>
	public GameObject FlameThrowers; 
	
	public GameObject Orbs_around_hero;
	
	public GameObject Particle_floor;
	/// <summary>
	/// Shown only while MODE is 0. The flag below records whether the show or hide work for the
	/// current mode has already been done.
	/// </summary>
	public GameObject Nebula;
	/// <summary>
	/// Guards the Nebula enter and leave blocks in OnGUI, so each runs once per mode change instead
	/// of on every GUI event.
	/// </summary>
	private bool Nebula_Active = false;
	
	
   // Simply assign a texture on the inspector 
   public Texture btnTexture;

	//For modification
   private int MODE = 0;

   /// <summary>
   /// Its ThirdPersonCameraPDM is looked up in Start and is given CAMERA_DIST and CAMERA_UP on
   /// every OnGUI call.
   /// </summary>
   public GameObject HERO;
	
	//Particle effects on work 
	//Ground effects - follow circle
	private float AURA_RADIUS = 0f;
	/// <summary>
	/// CURRENT_ fields are mirrors. They are filled from the spawned clone's components after each
	/// spawn, passed to the matching slider as its current value, and then overwritten by the
	/// slider's return. While a panel is drawn, its component is assigned from the mirror on every
	/// call, so a change made to that component elsewhere is replaced by the mirror's value.
	/// </summary>
	private float CURRENT_AURA_RADIUS = 0f;
	private float AURA_HEIGHT = 0f;
	private float CURRENT_AURA_HEIGHT = 0f;
	private float AURA_SPREAD;
	private int AURA_LOOSEN;
	private bool AURA_TARGET = false;
	
	private float CURRENT_AURA_SPREAD;
	private int CURRENT_AURA_LOOSEN;
	
	/// <summary>
	/// First PlaceParticleOnGround under the clone, refreshed on each spawn. It is null when the
	/// clone has none, and then the aura panel is not drawn.
	/// </summary>
	PlaceParticleOnGround AURA;
	/// <summary>
	/// Null when HERO has no ThirdPersonCameraPDM; OnGUI checks for that before writing distance
	/// and height.
	/// </summary>
	private ThirdPersonCameraPDM HERO_CAM;
	
	/// <summary>
	/// First SKinnedGAmeobjEmit under the clone, refreshed on each spawn; the skinned panel depends
	/// on it.
	/// </summary>
	private SKinnedGAmeobjEmit SKINNED;
	
	/// <summary>
	/// Public, but each spawn overwrites both image references with lookups on the new clone.
	/// Values set in the inspector therefore last only until the first Respawn, Back or Next.
	/// </summary>
	public ImageToParticles IMAGE_PARTICLE;
	public ImageToParticlesDYNAMIC IMAGE_PARTICLE_DYNAMIC;
	/// <summary>
	/// Slider results for the image panel. The CURRENT_ counterparts below are shared by the static
	/// and the dynamic image component.
	/// </summary>
	private float IMAGE_PARTICLE_RADIUS = 0f;
	private float IMAGE_PARTICLE_DEPTH = 0f;
	private float IMAGE_PARTICLE_SCALE = 0f;
	private bool IMAGE_PARTICLE_CHANGE = false;

	private float CURRENT_IMAGE_PARTICLE_RADIUS = 0f;
	private float CURRENT_IMAGE_PARTICLE_DEPTH = 0f;
	private float CURRENT_IMAGE_PARTICLE_SCALE = 0f;
	private bool CURRENT_IMAGE_PARTICLE_CHANGE = false;

	/// <summary>
	/// Public, but replaced after each spawn by the first AttractParticles found under the clone,
	/// or by null. Start does not look it up, so until the first spawn the panel uses the inspector
	/// value.
	/// </summary>
	public AttractParticles ATTRACTOR;
	
	/// <summary>
	/// Fields without the CURRENT_ prefix receive the value returned by a slider on the current
	/// call. That value is copied into both the mirror and the component straight after.
	/// </summary>
	private bool Turbulance = false;
	private float Turbulance_strength;
	private float Turbulance_frequency;
	private Vector3 Axis_affected;
	
	private bool splash_effect = false;//Bouncing
	
	private bool vortex_motion = false;
	private int Vortex_count;
	private float Vortex_life;
	private float Vortex_angularvelocity;
	private float Vortex_scale;
	private float Vortex_center_size;
	private Vector3 Vortex_center_color;
	
	private bool Show_vortex = false;
	
	private bool Color_force = false;
	private Vector3 Force_color;
	
	private bool use_exponent = false;
	private float affectDistance;
	private float dumpen;
	
	private bool smoothattraction = false;
	private bool repel = false;
	
	private bool make_moving_star = false;
	private float star_trail_dist;
	private int star_trails;
	private float trail_distance;
	private float speed_of_trail;
	private float distance_of_trail;
	private float trail_length_out;
	private float size_of_trail_out;
	private float distance_between_trail;
	private float vertical_trail_separation = 0f;
	private float smooth_trail;
	
	/// <summary>
	/// Mirrors of the attractor's settings, copied from ATTRACTOR after each spawn. The trail
	/// values from star_trail_dist onward are copied only when make_moving_star is set, and
	/// otherwise keep their previous contents.
	/// </summary>
	private bool CURRENT_Turbulance = false;
	private float CURRENT_Turbulance_strength = 0;
	private float CURRENT_Turbulance_frequency = 0;
	private Vector3 CURRENT_Axis_affected;
	
	private bool CURRENT_splash_effect = false;//Bouncing
	
	private bool CURRENT_vortex_motion = false;
	private int CURRENT_Vortex_count = 0;
	private float CURRENT_Vortex_life = 0;
	private float CURRENT_Vortex_angularvelocity = 0;
	private float CURRENT_Vortex_scale = 0f;
	private float CURRENT_Vortex_center_size = 0f;
	/// <summary>
	/// Held as a Vector3 of red, green and blue, one component per slider; the attractor's alpha is
	/// not kept.
	/// </summary>
	private Vector3 CURRENT_Vortex_center_color;
	
	private bool CURRENT_Show_vortex = false;
	
	private bool CURRENT_Color_force = false;
	private Vector3 CURRENT_Force_color;
	
	private bool CURRENT_use_exponent = false;
	private float CURRENT_affectDistance = 0f;
	private float CURRENT_dumpen = 0f;
	
	private bool CURRENT_smoothattraction = false;
	private bool CURRENT_repel = false;
	
	private bool CURRENT_make_moving_star = false;
	private float CURRENT_star_trail_dist = 0f;
	private int CURRENT_star_trails = 0;
	private float CURRENT_trail_distance = 0f;
	private float CURRENT_speed_of_trail = 0f;
	private float CURRENT_distance_of_trail = 0f;
	private float CURRENT_trail_length_out = 0f;
	private float CURRENT_size_of_trail_out = 0f;
	private float CURRENT_distance_between_trail = 0f;
	private float CURRENT_vertical_trail_separation = 0f;
	private float CURRENT_smooth_trail = 0f;
	
	/// <summary>
	/// Slider result for Phoenix_Spline.Motion_Speed, in the range 0.1 to 5.
	/// </summary>
	private float PHOENIX_SPEED;
	
	/// <summary>
	/// Cast from the slider to int, so the value runs in whole steps from 1 to 15; a slider
	/// position of 14.9 stores 14.
	/// </summary>
	private int Spline_Interpolate;
	private int Spline_Quality;
	private float Spline_grow;
	private float Particle_size;
	
	/// <summary>
	/// Spline whose speed and acceleration the panel edits. It is reset to Phoenix's SplinerP after
	/// each spawn, and for the template at index 49 it is taken from the clone instead.
	/// </summary>
	private SplinerP Phoenix_Spline;
	/// <summary>
	/// Target of the spline panel. Each spawn first resets it to Phoenix's placer and may then
	/// replace it with one found on the clone, possibly null.
	/// </summary>
	private PlaceParticleOnSpline SplineParticlePlacer;
	

	/// <summary>
	/// The GameObject of FLAMER_Particle, toggled by the Flame button. It is reassigned only when
	/// the new clone has a PlaceParticleFREEFORM, and otherwise keeps the object taken from an
	/// earlier clone.
	/// </summary>
	private GameObject Projectile5_FLAMMABLES;
	
	/// <summary>
	/// First GameobjectProjection under the clone; both scatter panels read and write it.
	/// </summary>
	private GameobjectProjection Gameobject_SCATTER;
	/// <summary>
	/// All AttractParticles under the clone. Its first two entries become AttractorTurbulant1 and
	/// AttractorTurbulant2 when there are at least two.
	/// </summary>
	private Component[] AttractorTurbulant;
	/// <summary>
	/// The pair driven by the gravity and vortex buttons in the flame panel. When a clone has fewer
	/// than two AttractParticles, both keep their previous references.
	/// </summary>
	private AttractParticles AttractorTurbulant1;
	private AttractParticles AttractorTurbulant2;
	/// <summary>
	/// First PlaceParticleFREEFORM under the clone; the flame performance slider edits its Delay.
	/// </summary>
	private PlaceParticleFREEFORM FLAMER_Particle;
	
	private float Scatter_extend;
	private float Scatter_settle;
	private float Gravity;
	private float DelayFLAME;
	
	private float SKinned_scale;
	private float SKinned_return_speed;

	private float Grass_speed;

	/// <summary>
	/// Attractor update interval taken from the slider and truncated to 0, 1 or 2.
	/// </summary>
	private int Update_interval = 0;

	/// <summary>
	/// Pushed into the hero camera's height on every OnGUI call, so a height set elsewhere is
	/// replaced.
	/// </summary>
	private float CAMERA_UP = 0.55f;
	/// <summary>
	/// Pushed into the hero camera's distance on every OnGUI call, in the same way as the height.
	/// </summary>
	private float CAMERA_DIST = 8f;
		
		/// <summary>
		/// Caches the hero camera and Phoenix spline components, records the camera pose and spawns
		/// template 0 in projectile mode. Unlike Respawn, Back and Next, it does not look up the
		/// clone's child components, so the panels start with whatever references the fields
		/// already hold.
		/// </summary>
		void Start() {
			
			// GetComponent by type name returns null when the component is absent, and the as cast
			// keeps that null.
			HERO_CAM = HERO.GetComponent("ThirdPersonCameraPDM") as ThirdPersonCameraPDM;
			
			Phoenix_Spline = Phoenix.GetComponent("SplinerP") as SplinerP;
       			 // Starts as the placer under Phoenix, as each spawn does again before it may
       			 // retarget it to a placer inside the spawned clone.
       			 SplineParticlePlacer = Phoenix.GetComponentInChildren(typeof(PlaceParticleOnSpline)) as PlaceParticleOnSpline;
			
			Camera_init_transform_position = Camera.main.transform.position;
			Camera_init_transform_rotation = Camera.main.transform.eulerAngles;

			// A two-slot placeholder; each spawn replaces this array with the clone's own
			// components.
			AttractorTurbulant = new Component[2];
			
				
			// MODE 3 is projectile mode, where the spawn buttons and the settings panel are drawn;
			// MODE 0 shows the Nebula view.
			MODE = 3;
			PROJECTILES_COUNTER = 0;
			// The template is activated before cloning so that the clone comes out active, then
			// deactivated so that only the clone is visible.
			PROJECTILES[PROJECTILES_COUNTER].gameObject.SetActive(true);
			SPHERE = (GameObject)GameObject.Instantiate(PROJECTILES[PROJECTILES_COUNTER].gameObject, PROJECTILES[PROJECTILES_COUNTER].gameObject.transform.position, 
					PROJECTILES[PROJECTILES_COUNTER].gameObject.transform.rotation); 
			SPHERE.transform.parent = null;
			PROJECTILES[PROJECTILES_COUNTER].gameObject.SetActive(false);
			
			// Shows the name entry for template 0 and hides the rest.
			for(int proj_i = 0; proj_i < PROJECTILE_NAMES.Length; proj_i++)
			{
				if(proj_i == PROJECTILES_COUNTER)
				{
					PROJECTILE_NAMES[proj_i].gameObject.SetActive(true);
				}
				else
					PROJECTILE_NAMES[proj_i].gameObject.SetActive(false);
			}
			// Leaves the counter one past the shown template, the form that Next and Back expect;
			// Next now spawns template 1.
			PROJECTILES_COUNTER = 1;
		}

//CREATE AN OVERLAY 

public bool HUD_ON = true;
/// <summary>
/// Starts true, so the settings panel is drawn from the first call; the Settings button flips it.
/// </summary>
private bool Settings_mounted = true;

	/// <summary>
	/// Runs for each GUI event, so every statement here can execute several times a frame, and a
	/// button reports true only on the event that completes its click. It draws the HUD toggles,
	/// switches between projectile mode and the Nebula view, handles spawning and draws the
	/// settings panel for the current template. The settings block resets the layout locals, so its
	/// positions follow a different base from the top buttons.
	/// </summary>
	void OnGUI()
	{

		// White tint with alpha 201 of 255, which makes every control drawn after it slightly
		// transparent.
		GUI.color = new Color32(255, 255, 255, 201);
		
		string label = "HUD ON";
        if(!HUD_ON)//toggle updated
		{
			label = "HUD OFF";
				
		} 
		// The label reflects the state before the click, so a toggle shows its new label on the
		// following call.
		if (GUI.Button(new Rect(10, 435, 80, 17), label))
		{
		   if(HUD_ON){
				HUD_ON = false;
				
				
		   	}else {
				HUD_ON = true;
		   }
		}
		if(HERO_CAM != null)
		{
		   HERO_CAM.distance = CAMERA_DIST;
		   HERO_CAM.height = CAMERA_UP;
		}
    	
		// Without btnTexture the method stops here. Only the HUD toggle above is drawn; the
		// background toggle, projectile controls and settings panel are not.
		if( ! btnTexture ) {
           Debug.LogError("Please assign a texture on the inspector");
           return;
         }
		 
		 //toggle updated
		if(Setting_to_hide != null)
		{
			// Skybox clear flags are used while the background object is shown, and a solid color
			// while it is hidden.
			if (GUI.Button(new Rect(10, 455, 120, 21), "Toggle Background"))
			{
			  if(Setting_to_hide.activeInHierarchy){
					Camera.main.clearFlags = CameraClearFlags.SolidColor;
					Setting_to_hide.SetActive(false);
					
			   	}else {
					Camera.main.clearFlags = CameraClearFlags.Skybox;
					Setting_to_hide.SetActive(true);
			   }
			}
		}

		if (GUI.Button(new Rect(10, 480, 120, 21), "Settings"))//Toggle GUI with settings 
		{
			if(!Settings_mounted)
			{
				Settings_mounted = true;				
			   	
		   	}else
			{
				Settings_mounted = false;
			}
		}
		 
		// Layout for the top projectile button. Its width is 70 plus Slide_left after the int
		// cast; for example, Slide_left 30.7 gives 100.
		int buttonY = 18;
		int buttonHeight = 70;//Depends on radius that is fit in hud
		int buttonWidth = 70;
		
		buttonWidth = (int)Slide_left + buttonWidth;
		
		if(HUD_ON)
		{
			 // Pressing the projectile texture either leaves projectile mode, hiding all templates
			 // and destroying the clone, or enters it again. Entering again does not spawn a
			 // clone, so the scene stays empty until Respawn, Back or Next is pressed.
			 if(GUI.Button(new Rect(0 * buttonWidth + 10, buttonY, buttonWidth, buttonHeight), PROJECTILES_Texture ))
			 {
				if(MODE == 3)
				{
					MODE = 0;
					for(int proj_i = 0; proj_i < PROJECTILES.Length; proj_i++)
					{
						PROJECTILES[proj_i].gameObject.SetActive(false);
					}
					
					GameObject.Destroy(SPHERE);
				}else{
					MODE = 3;
				}
			 }
			 // Acts only as a caption; clicking it does nothing.
			 if(GUI.Button(new Rect(0 * buttonWidth + 10, 1, buttonWidth, 17), "Effect" ))
			 {
			 
			 }
			 
			 // Entering the Nebula view runs once because Nebula_Active is set here. It then
			 // switches off the ground, propagation and conductor objects, every entry of each
			 // effect array, the flame throwers and the clone. Leaving the view only hides Nebula
			 // again, and none of these objects are reactivated.
			 if(MODE == 0 && !Nebula_Active)
			 {		
				Nebula.gameObject.SetActive(true);
				Nebula_Active = true;
				
				Leaf_floor.SetActive(false);
				GlobalPropagate.SetActive(false);
		        Flammables.SetActive(false);
       			Conductors.SetActive(false);
       			for(int emit_i = 0; emit_i < VORTEXES.Length; emit_i++){
       				VORTEXES[emit_i].gameObject.SetActive(false);
       			}
       			for(int emit_i = 0; emit_i < IMAGE.Length; emit_i++){
       				IMAGE[emit_i].gameObject.SetActive(false);
       			}
       			for(int emit_i = 0; emit_i < PARTICLE_PAINT.Length; emit_i++){
       				PARTICLE_PAINT[emit_i].gameObject.SetActive(false);
       			}
      			for(int emit_i = 0; emit_i < WEATHER.Length; emit_i++){
       				WEATHER[emit_i].gameObject.SetActive(false);
       			}
       			for(int emit_i = 0; emit_i < SKINNED_MESH.Length; emit_i++){
       				SKINNED_MESH[emit_i].gameObject.SetActive(false);
       			}
       			for(int emit_i = 0; emit_i < SHIELDS.Length; emit_i++){
       				SHIELDS[emit_i].gameObject.SetActive(false);
       			}
       			FlameThrowers.gameObject.SetActive(false);
       			for(int emit_i = 0; emit_i < FLOWS.Length; emit_i++){
       				FLOWS[emit_i].gameObject.SetActive(false);
       			}
       			for(int emit_i = 0; emit_i < FIELDS.Length; emit_i++){
       				FIELDS[emit_i].gameObject.SetActive(false);
       			}
       			for(int emit_i = 0; emit_i < SPLINES.Length; emit_i++){
       				SPLINES[emit_i].gameObject.SetActive(false);
       			}
       			for(int emit_i = 0; emit_i < PROJECTILES.Length; emit_i++){
       				PROJECTILES[emit_i].gameObject.SetActive(false);
       			}
       			GameObject.Destroy(SPHERE);
       			for(int emit_i = 0; emit_i < SWORDS.Length; emit_i++){
       				SWORDS[emit_i].gameObject.SetActive(false);
       			}
       			for(int emit_i = 0; emit_i < AURAS.Length; emit_i++){
       				AURAS[emit_i].gameObject.SetActive(false);
       			}
			}
			else if(MODE != 0 && Nebula_Active)
			{
				// Runs once on leaving MODE 0 and hides Nebula again.
				Nebula.gameObject.SetActive(false);
				Nebula_Active = false;
				
			}
			// The spawn controls and the settings panel exist only in projectile mode.
			if(MODE == 3)
			{
				// Respawns the shown template without moving the counter.
				if (GUI.Button(new Rect(0 * buttonWidth + 10, buttonHeight + 50, buttonWidth, 30), "Respawn"))
				{
					Debug.Log(PROJECTILES_COUNTER);
					// The shown template is one before the counter, with wraparound, so counter 0
					// means the last template. With five templates, counter 0 respawns index 4 and
					// counter 3 respawns index 2.
					int PROJECTILES_COUNTER_POS = PROJECTILES_COUNTER - 1;
					if(PROJECTILES_COUNTER == 0)
						PROJECTILES_COUNTER_POS = PROJECTILES.Length - 1;
					// Activated so that the clone is created active, and deactivated again after
					// cloning. Unlike Back and Next, other templates are not deactivated first.
					PROJECTILES[PROJECTILES_COUNTER_POS].gameObject.SetActive(true);
					
					// The old clone is removed before the new one is made, so only one clone is
					// referenced at a time.
					GameObject.Destroy(SPHERE);
					
					// Cloned at the template's own position and rotation, so where each template
					// sits in the scene decides where its effect appears.
					SPHERE = (GameObject)GameObject.Instantiate(PROJECTILES[PROJECTILES_COUNTER_POS].gameObject, PROJECTILES[PROJECTILES_COUNTER_POS].gameObject.transform.position, 
					PROJECTILES[PROJECTILES_COUNTER_POS].gameObject.transform.rotation); 
					
					SPHERE.transform.parent = null;

					PROJECTILES[PROJECTILES_COUNTER_POS].gameObject.SetActive(false);
					
					for(int proj_i = 0; proj_i < PROJECTILE_NAMES.Length; proj_i++)
					{
						if(proj_i == PROJECTILES_COUNTER_POS)
						{
							PROJECTILE_NAMES[proj_i].gameObject.SetActive(true);
						}
						else
							PROJECTILE_NAMES[proj_i].gameObject.SetActive(false);
					}
					
					//Affectors
					Gameobject_SCATTER = SPHERE.GetComponentInChildren(typeof(GameobjectProjection)) as GameobjectProjection;
					// Refreshes every cached component from the new clone. Each
					// GetComponentInChildren result replaces its field even when null, and a null
					// field hides the panels that depend on it.
					AttractorTurbulant = SPHERE.GetComponentsInChildren(typeof(AttractParticles));
					// The pair fields are replaced only when there are two or more attractors;
					// otherwise they keep their previous references.
					if(AttractorTurbulant != null)
						if(AttractorTurbulant.Length > 1)
						{
							AttractorTurbulant1 = AttractorTurbulant[0] as AttractParticles;
							AttractorTurbulant2 = AttractorTurbulant[1] as AttractParticles;			
						}
					
					// When the clone has no PlaceParticleFREEFORM, FLAMER_Particle becomes null,
					// but Projectile5_FLAMMABLES keeps its earlier object.
					FLAMER_Particle = SPHERE.GetComponentInChildren(typeof(PlaceParticleFREEFORM)) as PlaceParticleFREEFORM;	
					if(FLAMER_Particle != null)
					{
						Projectile5_FLAMMABLES = FLAMER_Particle.gameObject;
						Debug.Log("PROJECTILES_COUNTER="+PROJECTILES_COUNTER);
					}
					
					// First AttractParticles under the clone. Its settings seed the mirrors, so
					// the sliders start at the component's own values rather than the previous
					// clone's.
					ATTRACTOR = SPHERE.GetComponentInChildren(typeof(AttractParticles)) as AttractParticles;
					if(ATTRACTOR != null)
					{
						CURRENT_Turbulance = ATTRACTOR.Turbulance ;
						CURRENT_Turbulance_strength = ATTRACTOR.Turbulance_strength ;
						CURRENT_Turbulance_frequency = ATTRACTOR.Turbulance_frequency ;
						CURRENT_Axis_affected = ATTRACTOR.Axis_affected ;
						
						CURRENT_splash_effect = ATTRACTOR.splash_effect;//Bouncing
						
						CURRENT_vortex_motion = ATTRACTOR.vortex_motion ;
						CURRENT_Vortex_count = ATTRACTOR.Vortex_count;
						CURRENT_Vortex_life = ATTRACTOR.Vortex_life ;
						CURRENT_Vortex_angularvelocity = ATTRACTOR.Vortex_angularvelocity ;
						CURRENT_Vortex_scale = ATTRACTOR.Vortex_scale ;
						CURRENT_Vortex_center_size = ATTRACTOR.Vortex_center_size ;
						// The color is converted to a Vector3 of red, green and blue for three
						// separate sliders; alpha is dropped.
						CURRENT_Vortex_center_color = new Vector3(ATTRACTOR.Vortex_center_color.r, ATTRACTOR.Vortex_center_color.g, ATTRACTOR.Vortex_center_color.b);
						
						CURRENT_Show_vortex = ATTRACTOR.Show_vortex;
						
						CURRENT_Color_force = ATTRACTOR.Color_force;
						CURRENT_Force_color = new Vector3(ATTRACTOR.Force_color.r, ATTRACTOR.Force_color.g, ATTRACTOR.Force_color.b);
						
						CURRENT_use_exponent = ATTRACTOR.use_exponent ;
						 CURRENT_affectDistance = ATTRACTOR.affectDistance ;
						  CURRENT_dumpen = ATTRACTOR.dumpen ;
						
						CURRENT_smoothattraction = ATTRACTOR.smoothattraction ;
						CURRENT_repel = ATTRACTOR.repel ;
						
						CURRENT_make_moving_star = ATTRACTOR.make_moving_star ;
						// Trail mirrors are refreshed only for star attractors, the only case in
						// which their sliders are drawn.
						if(ATTRACTOR.make_moving_star)
						{
							CURRENT_star_trail_dist = ATTRACTOR.star_trail_dist ;
							 CURRENT_star_trails = ATTRACTOR.star_trails;
							 CURRENT_trail_distance = ATTRACTOR.trail_distance ;
							 CURRENT_speed_of_trail = ATTRACTOR.speed_of_trail ;
							 CURRENT_distance_of_trail = ATTRACTOR.distance_of_trail ;
							 CURRENT_trail_length_out = ATTRACTOR.trail_length_out ;
							 CURRENT_size_of_trail_out = ATTRACTOR.size_of_trail_out ;
							 CURRENT_distance_between_trail = ATTRACTOR.distance_between_trail ;
							 CURRENT_vertical_trail_separation = ATTRACTOR.vertical_trail_separation ;
							 CURRENT_smooth_trail = ATTRACTOR.smooth_trail ;
						}
					}
					//Image
					IMAGE_PARTICLE = SPHERE.GetComponentInChildren(typeof(ImageToParticles)) as ImageToParticles;
					// Dynamic values are read first and static ones second, so when the clone has
					// both, the static component's size, depth and scale win. The Changing_texture
					// mirror comes only from the dynamic component.
					IMAGE_PARTICLE_DYNAMIC = SPHERE.GetComponentInChildren(typeof(ImageToParticlesDYNAMIC)) as ImageToParticlesDYNAMIC;
					
					if(IMAGE_PARTICLE_DYNAMIC != null)
				 	{
						CURRENT_IMAGE_PARTICLE_RADIUS = IMAGE_PARTICLE_DYNAMIC.PARTICLE_SIZE ;
						CURRENT_IMAGE_PARTICLE_DEPTH = IMAGE_PARTICLE_DYNAMIC.DEPTH_FACTOR ;
						CURRENT_IMAGE_PARTICLE_SCALE = IMAGE_PARTICLE_DYNAMIC.SCALE_FACTOR ;
						
						CURRENT_IMAGE_PARTICLE_CHANGE = IMAGE_PARTICLE_DYNAMIC.Changing_texture;
				 	}
					if(IMAGE_PARTICLE !=null)
				    {
						
						CURRENT_IMAGE_PARTICLE_RADIUS = IMAGE_PARTICLE.PARTICLE_SIZE ;
						CURRENT_IMAGE_PARTICLE_DEPTH = IMAGE_PARTICLE.DEPTH_FACTOR ;
						CURRENT_IMAGE_PARTICLE_SCALE = IMAGE_PARTICLE.SCALE_FACTOR ;
				 	}
					
					//Ground target
					AURA = SPHERE.GetComponentInChildren(typeof(PlaceParticleOnGround)) as PlaceParticleOnGround;
					// Aura mirrors are refreshed only when the clone has a ground placer. The aura
					// panel is drawn only when AURA is non-null.
					if(AURA !=null)//Update
					{
						
						CURRENT_AURA_RADIUS = AURA.Circle_radius;
						CURRENT_AURA_HEIGHT = AURA.Dist_Above_Terrain;
						CURRENT_AURA_SPREAD = AURA.spread;
						
						CURRENT_AURA_LOOSEN = AURA.loosen_circle;
					}
					
					//SKinned mesh			
	     		   SKINNED = SPHERE.GetComponentInChildren(typeof(SKinnedGAmeobjEmit)) as SKinnedGAmeobjEmit;

					// Reset to Phoenix's components first, so every spawn starts from the same
					// targets before the clone may override them.
					Phoenix_Spline = Phoenix.GetComponent("SplinerP") as SplinerP;
					SplineParticlePlacer = Phoenix.GetComponentInChildren(typeof(PlaceParticleOnSpline)) as PlaceParticleOnSpline;
				   //Add spline to arrow particles!
					ProceduralNoisePDM ARROW_SPAWNED_Flight = SPHERE.GetComponentInChildren(typeof(ProceduralNoisePDM)) as ProceduralNoisePDM;
							  // For a clone with a ProceduralNoisePDM, the spline placer is taken
							  // from that same object. A null result hides the spline panel.
							  if(ARROW_SPAWNED_Flight != null)
							  {
								  	SplineParticlePlacer = ARROW_SPAWNED_Flight.GetComponent(typeof(PlaceParticleOnSpline)) as PlaceParticleOnSpline;
	
							  		if(SplineParticlePlacer != null)
									{
										 Debug.Log("aass1");
									}
							
										
							  		if(Phoenix_Spline != null)
									{
										 Debug.Log("aass2");
									}
									
							  }

						//For global emitter
							  if(PROJECTILES_COUNTER == 50)
							  {
							  	// Counter 50 here means template 49 was respawned. This matches
							  	// the checks for 49 in Back and Next, which run before the counter
							  	// advances. That template's own placer and spline replace
							  	// Phoenix's.
							  	SplineParticlePlacer = SPHERE.GetComponentInChildren(typeof(PlaceParticleOnSpline)) as PlaceParticleOnSpline;

							  	Phoenix_Spline = SPHERE.GetComponentInChildren(typeof(SplinerP)) as SplinerP; 
							  	
							  }
				}
				
				// Back moves the counter back two places, because it points one past the shown
				// template. It then spawns at that index and advances the counter by one, as Next
				// does.
				if (GUI.Button(new Rect(0 * buttonWidth + 10, buttonHeight + 80, buttonWidth, 30), "Back"))
				{
					Debug.Log("Projectile "+ PROJECTILES_COUNTER);
					// With five templates: counter 0 (showing 4) goes to 3, counter 3 (showing 2)
					// goes to 1, and counter 1 (showing 0) wraps to 4. Counter 0 needs at least
					// two templates for Length - 2 to be a valid index.
					if(PROJECTILES_COUNTER == 0)
					{
						PROJECTILES_COUNTER = PROJECTILES.Length - 2;
					}
					else if(PROJECTILES_COUNTER >= 2)
					{
						PROJECTILES_COUNTER = PROJECTILES_COUNTER - 2;
					}
					else{
						
						PROJECTILES_COUNTER = PROJECTILES.Length - 1;
						
					}
					
					// Every template is hidden before the chosen one is activated for cloning.
					for(int proj_i = 0; proj_i < PROJECTILES.Length; proj_i++)
						{
							PROJECTILES[proj_i].gameObject.SetActive(false);
						}
						
						PROJECTILES[PROJECTILES_COUNTER].gameObject.SetActive(true);
						
						GameObject.Destroy(SPHERE);
						
						// Cloned at the template's own position and rotation, as in Respawn.
						SPHERE = (GameObject)GameObject.Instantiate(PROJECTILES[PROJECTILES_COUNTER].gameObject, PROJECTILES[PROJECTILES_COUNTER].gameObject.transform.position, 
						PROJECTILES[PROJECTILES_COUNTER].gameObject.transform.rotation); 
						
						SPHERE.transform.parent = null;

						PROJECTILES[PROJECTILES_COUNTER].gameObject.SetActive(false);
						
						
						for(int proj_i = 0; proj_i < PROJECTILE_NAMES.Length; proj_i++)
						{
							if(proj_i == PROJECTILES_COUNTER)
							{
								PROJECTILE_NAMES[proj_i].gameObject.SetActive(true);
							}
							else
								PROJECTILE_NAMES[proj_i].gameObject.SetActive(false);
						}
						
						//Affectors
						Gameobject_SCATTER = SPHERE.GetComponentInChildren(typeof(GameobjectProjection)) as GameobjectProjection;
						// Same component refresh as in Respawn, in the same order, so the same
						// null and stale-reference behaviour applies.
						AttractorTurbulant = SPHERE.GetComponentsInChildren(typeof(AttractParticles));
						if(AttractorTurbulant != null)
							if(AttractorTurbulant.Length > 1)
							{
								AttractorTurbulant1 = AttractorTurbulant[0] as AttractParticles;
								AttractorTurbulant2 = AttractorTurbulant[1] as AttractParticles;			
							}
						
						FLAMER_Particle = SPHERE.GetComponentInChildren(typeof(PlaceParticleFREEFORM)) as PlaceParticleFREEFORM;	
						if(FLAMER_Particle != null)
						{
							Projectile5_FLAMMABLES = FLAMER_Particle.gameObject;
							Debug.Log("PROJECTILES_COUNTER="+PROJECTILES_COUNTER);
						}
						
						ATTRACTOR = SPHERE.GetComponentInChildren(typeof(AttractParticles)) as AttractParticles;
						if(ATTRACTOR != null)
						{
							CURRENT_Turbulance = ATTRACTOR.Turbulance ;
							CURRENT_Turbulance_strength = ATTRACTOR.Turbulance_strength ;
							CURRENT_Turbulance_frequency = ATTRACTOR.Turbulance_frequency ;
							CURRENT_Axis_affected = ATTRACTOR.Axis_affected ;
							
							CURRENT_splash_effect = ATTRACTOR.splash_effect;//Bouncing
							
							CURRENT_vortex_motion = ATTRACTOR.vortex_motion ;
							CURRENT_Vortex_count = ATTRACTOR.Vortex_count;
							CURRENT_Vortex_life = ATTRACTOR.Vortex_life ;
							CURRENT_Vortex_angularvelocity = ATTRACTOR.Vortex_angularvelocity ;
							CURRENT_Vortex_scale = ATTRACTOR.Vortex_scale ;
							CURRENT_Vortex_center_size = ATTRACTOR.Vortex_center_size ;
							CURRENT_Vortex_center_color = new Vector3(ATTRACTOR.Vortex_center_color.r, ATTRACTOR.Vortex_center_color.g, ATTRACTOR.Vortex_center_color.b);
							
							CURRENT_Show_vortex = ATTRACTOR.Show_vortex;
							
							CURRENT_Color_force = ATTRACTOR.Color_force;
							CURRENT_Force_color = new Vector3(ATTRACTOR.Force_color.r, ATTRACTOR.Force_color.g, ATTRACTOR.Force_color.b);
							
							CURRENT_use_exponent = ATTRACTOR.use_exponent ;
							 CURRENT_affectDistance = ATTRACTOR.affectDistance ;
							  CURRENT_dumpen = ATTRACTOR.dumpen ;
							
							CURRENT_smoothattraction = ATTRACTOR.smoothattraction ;
							CURRENT_repel = ATTRACTOR.repel ;
							
							CURRENT_make_moving_star = ATTRACTOR.make_moving_star ;
							if(ATTRACTOR.make_moving_star)
							{
								CURRENT_star_trail_dist = ATTRACTOR.star_trail_dist ;
								 CURRENT_star_trails = ATTRACTOR.star_trails;
								 CURRENT_trail_distance = ATTRACTOR.trail_distance ;
								 CURRENT_speed_of_trail = ATTRACTOR.speed_of_trail ;
								 CURRENT_distance_of_trail = ATTRACTOR.distance_of_trail ;
								 CURRENT_trail_length_out = ATTRACTOR.trail_length_out ;
								 CURRENT_size_of_trail_out = ATTRACTOR.size_of_trail_out ;
								 CURRENT_distance_between_trail = ATTRACTOR.distance_between_trail ;
								 CURRENT_vertical_trail_separation = ATTRACTOR.vertical_trail_separation ;
								 CURRENT_smooth_trail = ATTRACTOR.smooth_trail ;
							}
						}
						//Image
						IMAGE_PARTICLE = SPHERE.GetComponentInChildren(typeof(ImageToParticles)) as ImageToParticles;
						IMAGE_PARTICLE_DYNAMIC = SPHERE.GetComponentInChildren(typeof(ImageToParticlesDYNAMIC)) as ImageToParticlesDYNAMIC;
						
						if(IMAGE_PARTICLE_DYNAMIC != null)
					 	{
							CURRENT_IMAGE_PARTICLE_RADIUS = IMAGE_PARTICLE_DYNAMIC.PARTICLE_SIZE ;
							CURRENT_IMAGE_PARTICLE_DEPTH = IMAGE_PARTICLE_DYNAMIC.DEPTH_FACTOR ;
							CURRENT_IMAGE_PARTICLE_SCALE = IMAGE_PARTICLE_DYNAMIC.SCALE_FACTOR ;
							
							CURRENT_IMAGE_PARTICLE_CHANGE = IMAGE_PARTICLE_DYNAMIC.Changing_texture;
					 	}
						if(IMAGE_PARTICLE !=null)
					    {
							
							CURRENT_IMAGE_PARTICLE_RADIUS = IMAGE_PARTICLE.PARTICLE_SIZE ;
							CURRENT_IMAGE_PARTICLE_DEPTH = IMAGE_PARTICLE.DEPTH_FACTOR ;
							CURRENT_IMAGE_PARTICLE_SCALE = IMAGE_PARTICLE.SCALE_FACTOR ;
					 	}
						
						//Ground target
						AURA = SPHERE.GetComponentInChildren(typeof(PlaceParticleOnGround)) as PlaceParticleOnGround;
						if(AURA !=null)//Update
						{
							
							CURRENT_AURA_RADIUS = AURA.Circle_radius;
							CURRENT_AURA_HEIGHT = AURA.Dist_Above_Terrain;
							CURRENT_AURA_SPREAD = AURA.spread;
							
							CURRENT_AURA_LOOSEN = AURA.loosen_circle;
						}
						
						//SKinned mesh			
	         			SKINNED = SPHERE.GetComponentInChildren(typeof(SKinnedGAmeobjEmit)) as SKinnedGAmeobjEmit;
					   
					// Phoenix targets are reset before the clone's ProceduralNoisePDM may replace
					// the placer.
					Phoenix_Spline = Phoenix.GetComponent("SplinerP") as SplinerP;
					SplineParticlePlacer = Phoenix.GetComponentInChildren(typeof(PlaceParticleOnSpline)) as PlaceParticleOnSpline;
					   //Add spline to arrow particles!
					ProceduralNoisePDM ARROW_SPAWNED_Flight = SPHERE.GetComponentInChildren(typeof(ProceduralNoisePDM)) as ProceduralNoisePDM;
							  if(ARROW_SPAWNED_Flight != null)
							  {
							  	SplineParticlePlacer = ARROW_SPAWNED_Flight.GetComponent(typeof(PlaceParticleOnSpline)) as PlaceParticleOnSpline;
								}

					//For global emitter
					if(PROJECTILES_COUNTER == 49)
					{
					  	// The template at index 49 supplies its own spline and placer, as in
					  	// Respawn.
					  	SplineParticlePlacer = SPHERE.GetComponentInChildren(typeof(PlaceParticleOnSpline)) as PlaceParticleOnSpline;

					  	Phoenix_Spline = SPHERE.GetComponentInChildren(typeof(SplinerP)) as SplinerP; 
							  	
					}
					
					// Advance with wraparound: the last index goes to 0 and any other index goes
					// up by one. After spawning index 4 of five templates, the counter becomes 0.
					if(PROJECTILES_COUNTER > PROJECTILES.Length - 2)
					{
						PROJECTILES_COUNTER = 0;
					}
					else{
						PROJECTILES_COUNTER = PROJECTILES_COUNTER+1;
					}
				}
				
				// Spawns the template at the counter and then advances the counter, following the
				// same steps as Back without the move backwards.
				if (GUI.Button(new Rect(0 * buttonWidth + 10, buttonHeight + 20, buttonWidth, 30), "Next"))
				{
					Debug.Log("Projectile "+ PROJECTILES_COUNTER);

					// Hides every template so that only the chosen one is active while it is
					// cloned.
					for(int proj_i = 0; proj_i < PROJECTILES.Length; proj_i++)
					{
						PROJECTILES[proj_i].gameObject.SetActive(false);
					}
					
					PROJECTILES[PROJECTILES_COUNTER].gameObject.SetActive(true);
					
					GameObject.Destroy(SPHERE);
					SPHERE = (GameObject)GameObject.Instantiate(PROJECTILES[PROJECTILES_COUNTER].gameObject, PROJECTILES[PROJECTILES_COUNTER].gameObject.transform.position, 
						PROJECTILES[PROJECTILES_COUNTER].gameObject.transform.rotation); 
					
					SPHERE.transform.parent = null;

					PROJECTILES[PROJECTILES_COUNTER].gameObject.SetActive(false);
					
					
					for(int proj_i = 0; proj_i < PROJECTILE_NAMES.Length; proj_i++)
					{
						if(proj_i == PROJECTILES_COUNTER)
						{
							PROJECTILE_NAMES[proj_i].gameObject.SetActive(true);
						}
						else
							PROJECTILE_NAMES[proj_i].gameObject.SetActive(false);
					}
					
					//Affectors
					Gameobject_SCATTER = SPHERE.GetComponentInChildren(typeof(GameobjectProjection)) as GameobjectProjection;
					// Same refresh of cached components and mirrors as in Respawn and Back.
					AttractorTurbulant = SPHERE.GetComponentsInChildren(typeof(AttractParticles));
					if(AttractorTurbulant != null)
						if(AttractorTurbulant.Length > 1)
						{
							AttractorTurbulant1 = AttractorTurbulant[0] as AttractParticles;
							AttractorTurbulant2 = AttractorTurbulant[1] as AttractParticles;			
						}
					
					FLAMER_Particle = SPHERE.GetComponentInChildren(typeof(PlaceParticleFREEFORM)) as PlaceParticleFREEFORM;	
					if(FLAMER_Particle != null)
					{
						Projectile5_FLAMMABLES = FLAMER_Particle.gameObject;
						Debug.Log("PROJECTILES_COUNTER="+PROJECTILES_COUNTER);
					}
					
					ATTRACTOR = SPHERE.GetComponentInChildren(typeof(AttractParticles)) as AttractParticles;
					if(ATTRACTOR != null)
					{
						CURRENT_Turbulance = ATTRACTOR.Turbulance ;
						CURRENT_Turbulance_strength = ATTRACTOR.Turbulance_strength ;
						CURRENT_Turbulance_frequency = ATTRACTOR.Turbulance_frequency ;
						CURRENT_Axis_affected = ATTRACTOR.Axis_affected ;
						
						CURRENT_splash_effect = ATTRACTOR.splash_effect;//Bouncing
						
						CURRENT_vortex_motion = ATTRACTOR.vortex_motion ;
						CURRENT_Vortex_count = ATTRACTOR.Vortex_count;
						CURRENT_Vortex_life = ATTRACTOR.Vortex_life ;
						CURRENT_Vortex_angularvelocity = ATTRACTOR.Vortex_angularvelocity ;
						CURRENT_Vortex_scale = ATTRACTOR.Vortex_scale ;
						CURRENT_Vortex_center_size = ATTRACTOR.Vortex_center_size ;
						CURRENT_Vortex_center_color = new Vector3(ATTRACTOR.Vortex_center_color.r, ATTRACTOR.Vortex_center_color.g, ATTRACTOR.Vortex_center_color.b);
						
						CURRENT_Show_vortex = ATTRACTOR.Show_vortex;
						
						CURRENT_Color_force = ATTRACTOR.Color_force;
						CURRENT_Force_color = new Vector3(ATTRACTOR.Force_color.r, ATTRACTOR.Force_color.g, ATTRACTOR.Force_color.b);
						
						CURRENT_use_exponent = ATTRACTOR.use_exponent ;
						 CURRENT_affectDistance = ATTRACTOR.affectDistance ;
						  CURRENT_dumpen = ATTRACTOR.dumpen ;
						
						CURRENT_smoothattraction = ATTRACTOR.smoothattraction ;
						CURRENT_repel = ATTRACTOR.repel ;
						
						CURRENT_make_moving_star = ATTRACTOR.make_moving_star ;
						if(ATTRACTOR.make_moving_star)
						{
							CURRENT_star_trail_dist = ATTRACTOR.star_trail_dist ;
							 CURRENT_star_trails = ATTRACTOR.star_trails;
							 CURRENT_trail_distance = ATTRACTOR.trail_distance ;
							 CURRENT_speed_of_trail = ATTRACTOR.speed_of_trail ;
							 CURRENT_distance_of_trail = ATTRACTOR.distance_of_trail ;
							 CURRENT_trail_length_out = ATTRACTOR.trail_length_out ;
							 CURRENT_size_of_trail_out = ATTRACTOR.size_of_trail_out ;
							 CURRENT_distance_between_trail = ATTRACTOR.distance_between_trail ;
							 CURRENT_vertical_trail_separation = ATTRACTOR.vertical_trail_separation ;
							 CURRENT_smooth_trail = ATTRACTOR.smooth_trail ;
						}
					}
					//Image	
					IMAGE_PARTICLE = SPHERE.GetComponentInChildren(typeof(ImageToParticles)) as ImageToParticles;
					// Same lookup order as the other spawn paths, so the static image component's
					// values override the dynamic one's.
					IMAGE_PARTICLE_DYNAMIC = SPHERE.GetComponentInChildren(typeof(ImageToParticlesDYNAMIC)) as ImageToParticlesDYNAMIC;
					
					if(IMAGE_PARTICLE_DYNAMIC != null)
				 	{
						CURRENT_IMAGE_PARTICLE_RADIUS = IMAGE_PARTICLE_DYNAMIC.PARTICLE_SIZE ;
						CURRENT_IMAGE_PARTICLE_DEPTH = IMAGE_PARTICLE_DYNAMIC.DEPTH_FACTOR ;
						CURRENT_IMAGE_PARTICLE_SCALE = IMAGE_PARTICLE_DYNAMIC.SCALE_FACTOR ;
						CURRENT_IMAGE_PARTICLE_CHANGE = IMAGE_PARTICLE_DYNAMIC.Changing_texture;
					 }
					if(IMAGE_PARTICLE !=null)
				    {
						
						CURRENT_IMAGE_PARTICLE_RADIUS = IMAGE_PARTICLE.PARTICLE_SIZE ;
						CURRENT_IMAGE_PARTICLE_DEPTH = IMAGE_PARTICLE.DEPTH_FACTOR ;
						CURRENT_IMAGE_PARTICLE_SCALE = IMAGE_PARTICLE.SCALE_FACTOR ;
				 	}
					
					//Ground target
					AURA = SPHERE.GetComponentInChildren(typeof(PlaceParticleOnGround)) as PlaceParticleOnGround;
					if(AURA !=null)//Update
					{
						
						CURRENT_AURA_RADIUS = AURA.Circle_radius;
						CURRENT_AURA_HEIGHT = AURA.Dist_Above_Terrain;
						CURRENT_AURA_SPREAD = AURA.spread;
						
						CURRENT_AURA_LOOSEN = AURA.loosen_circle;
					}
					
					//SKinned mesh			
	         		SKINNED = SPHERE.GetComponentInChildren(typeof(SKinnedGAmeobjEmit)) as SKinnedGAmeobjEmit;

					Phoenix_Spline = Phoenix.GetComponent("SplinerP") as SplinerP;
					SplineParticlePlacer = Phoenix.GetComponentInChildren(typeof(PlaceParticleOnSpline)) as PlaceParticleOnSpline;
				   //Add spline to arrow particles!
					ProceduralNoisePDM ARROW_SPAWNED_Flight = SPHERE.GetComponentInChildren(typeof(ProceduralNoisePDM)) as ProceduralNoisePDM;
							  if(ARROW_SPAWNED_Flight != null)
							  {
							  	SplineParticlePlacer = ARROW_SPAWNED_Flight.GetComponent(typeof(PlaceParticleOnSpline)) as PlaceParticleOnSpline;
								}

					// Here the counter still holds the spawned index, so 49 names the same
					// template as the check for 50 in Respawn.
					if(PROJECTILES_COUNTER == 49)
					{
						SplineParticlePlacer = SPHERE.GetComponentInChildren(typeof(PlaceParticleOnSpline)) as PlaceParticleOnSpline;

						Phoenix_Spline = SPHERE.GetComponentInChildren(typeof(SplinerP)) as SplinerP; 
							  	
					}
					
					// After this the counter is one past the template just spawned, which is the
					// value the panel below tests.
					if(PROJECTILES_COUNTER > PROJECTILES.Length - 2)
					{
						PROJECTILES_COUNTER = 0;
					}
					else{
						PROJECTILES_COUNTER = PROJECTILES_COUNTER+1;
					}
				}
				 
				// Settings panel. Every check here uses the already advanced counter, so a value N
				// means template N-1 is on screen, and 0 means the last template.
				if(Settings_mounted)
				{
						
						// Layout values reset for the panel. Offsets below are added to a base of
						// -80, and 2 * buttonWidth + 35 gives an x of 95.
						buttonHeight = -80;
						buttonWidth = 30;
						// Y and the three *_Y values are counter values that select panels. Each
						// *_Y starts at one value and is set to another when the counter already
						// equals that other value, so it matches two counters. Step_profile_Y
						// matches 11 or 15, Glow_speed_Y 16 or 18, Spawn_time_Y 20 or 21, and
						// Scale_factor_Y only 23.
						int Y = 10;
						
						int Step_profile_Y = 11;
						int Glow_speed_Y = 16;
					  int Spawn_time_Y = 20;
						int Scale_factor_Y = 23;

						// Colliders_to_hide is hidden while the counter is 50 and reactivated for
						// any other counter. It is used without a null check, so it must be
						// assigned.
						if(PROJECTILES_COUNTER == 50)
						{
							Colliders_to_hide.SetActive(false);
						}
						else if(!Colliders_to_hide.activeInHierarchy) {
							
							Colliders_to_hide.SetActive(true);
					   	}

						// This override makes Step_profile_Y equal to the counter when the counter
						// is 15.
						if(PROJECTILES_COUNTER == 15)//Energy ball
						{
							Step_profile_Y = 15;
						}
						
						if(PROJECTILES_COUNTER == 18)
						{
							Glow_speed_Y = 18;
						}
	
						if(PROJECTILES_COUNTER == 21)//PT weapon
						{
							Spawn_time_Y = 21;
						}

						// The attractor panel appears only when the clone has an AttractParticles.
						// Non-star attractors get turbulence and vortex controls, but only for
						// counters matching Glow_speed_Y; star attractors get the trail sliders
						// for any counter.
						if(ATTRACTOR != null)
						{//show settings only if effector available
							
							int ATTRACTOR_Y = 130;
							int ATTRACTOR_x = 95;
							
							if(!ATTRACTOR.make_moving_star)
							{
							
								if(PROJECTILES_COUNTER == Glow_speed_Y)
								{

									label = "Remove Turbulance";
									// The label names the action the click will take, and the
									// click flips the component's flag and its mirror together.
									if(!ATTRACTOR.Turbulance)//toggle updated
									{
										label = "Add Turbulance";
										
									} 
									if (GUI.Button(new Rect(ATTRACTOR_x, ATTRACTOR_Y - 40, 140, 20), label))
									{
									   if(!ATTRACTOR.Turbulance){
											ATTRACTOR.Turbulance = true;
											CURRENT_Turbulance = true;
											
									   	}else {
											ATTRACTOR.Turbulance = false;
											CURRENT_Turbulance = false;
									   	}
									}
									
	
									GUI.TextArea(new Rect(ATTRACTOR_x - 5, ATTRACTOR_Y -20, 180, 20), "Turb. strength: "+ CURRENT_Turbulance_strength);
									// The slider is fed from the mirror, and its result goes back
									// to both the mirror and the attractor on every call,
									// including calls where nothing moved. Strength runs from 0.1
									// to 70.
									Turbulance_strength = GUI.HorizontalSlider (new Rect (ATTRACTOR_x, ATTRACTOR_Y, 100, 30), CURRENT_Turbulance_strength, 0.1f, 70f);
									CURRENT_Turbulance_strength  = Turbulance_strength;
									ATTRACTOR.Turbulance_strength = Turbulance_strength;
									
									GUI.TextArea(new Rect(ATTRACTOR_x - 5, ATTRACTOR_Y + 40 -20, 180, 20), "Turb. frequency: "+ CURRENT_Turbulance_frequency);
									Turbulance_frequency = GUI.HorizontalSlider (new Rect (ATTRACTOR_x, ATTRACTOR_Y + 40, 100, 30), CURRENT_Turbulance_frequency, 0.0f, 50f);
									CURRENT_Turbulance_frequency  = Turbulance_frequency;
									ATTRACTOR.Turbulance_frequency = Turbulance_frequency;
									
									GUI.TextArea(new Rect(ATTRACTOR_x - 5, ATTRACTOR_Y + 80 - 20, 180, 20), "Vortex Axis:"+ CURRENT_Axis_affected);
									// Each axis component has its own slider from -10 to 30; the
									// three sliders are stacked 32 pixels apart.
									Axis_affected.x = GUI.HorizontalSlider (new Rect (ATTRACTOR_x + 60, ATTRACTOR_Y + 80 , 100, 30), CURRENT_Axis_affected.x, -10f, 30f);
									CURRENT_Axis_affected.x  = Axis_affected.x;
									ATTRACTOR.Axis_affected.x = Axis_affected.x;
									
									Axis_affected.y = GUI.HorizontalSlider (new Rect (ATTRACTOR_x + 60, ATTRACTOR_Y + 80 + 32, 100, 30), CURRENT_Axis_affected.y, -10f, 30f);
									CURRENT_Axis_affected.y  = Axis_affected.y;
									ATTRACTOR.Axis_affected.y = Axis_affected.y;
									
									Axis_affected.z = GUI.HorizontalSlider (new Rect (ATTRACTOR_x + 60, ATTRACTOR_Y + 80 + 64, 100, 30), CURRENT_Axis_affected.z, -10, 30f);
									CURRENT_Axis_affected.z  = Axis_affected.z;
									ATTRACTOR.Axis_affected.z = Axis_affected.z;
	
									
									label = "Remove splash";
									if(!ATTRACTOR.splash_effect)//toggle updated
									{
										label = "Add splash";
										
									} 
									if (GUI.Button(new Rect(ATTRACTOR_x + 45, ATTRACTOR_Y + 160  +15, 120, 20), label))
									{
										if(!ATTRACTOR.splash_effect){
											ATTRACTOR.splash_effect = true;
											CURRENT_splash_effect = true;
											
									   	}else {
											ATTRACTOR.splash_effect = false;
											CURRENT_splash_effect = false;
									   	}
									}
									
									
									label = "Remove Vortexes";
									if(!ATTRACTOR.vortex_motion)//toggle updated
									{
										label = "Add Vortexes";	
									} 
									if (GUI.Button(new Rect(ATTRACTOR_x + 45, ATTRACTOR_Y + 160 +40, 120, 20), label))
									{
									   if(!ATTRACTOR.vortex_motion){
											ATTRACTOR.vortex_motion = true;
											CURRENT_vortex_motion = true;
											
									   	}else {
											ATTRACTOR.vortex_motion = false;
											CURRENT_vortex_motion = false;
									   	}
									}
									
									GUI.TextArea(new Rect( ATTRACTOR_x - 10, ATTRACTOR_Y + 168 +80 - 20, 180, 20), "Vortex count: "+ CURRENT_Vortex_count);
									// The cast truncates, so the count moves in whole steps from 0
									// to 50; a drag to 12.7 stores 12.
									Vortex_count = (int)GUI.HorizontalSlider(new Rect( ATTRACTOR_x - 5, ATTRACTOR_Y + 168 +80   , 100, 30), CURRENT_Vortex_count, 0f, 50f);
									CURRENT_Vortex_count  = Vortex_count;
									ATTRACTOR.Vortex_count = Vortex_count;
										
									// The second column of vortex controls starts at x 285.
									ATTRACTOR_x = 285;
									ATTRACTOR_Y = 130;									
									label = "Hide Centers";
									if(!ATTRACTOR.Show_vortex)//toggle updated
									{
										label = "Show Centers";	
									} 
									if (GUI.Button(new Rect(ATTRACTOR_x, ATTRACTOR_Y - 40, 100, 20), label))
									{
									   if(!ATTRACTOR.Show_vortex){
											ATTRACTOR.Show_vortex = true;
											CURRENT_Show_vortex = true;
											
									   	}else {
											ATTRACTOR.Show_vortex = false;
											CURRENT_Show_vortex = false;
									   	}
									}
									GUI.TextArea(new Rect( ATTRACTOR_x - 10, ATTRACTOR_Y - 20, 180, 20), "Vortex life: "+CURRENT_Vortex_life);
									Vortex_life = GUI.HorizontalSlider(new Rect( ATTRACTOR_x - 5, ATTRACTOR_Y  , 100, 30), CURRENT_Vortex_life, 0f, 5f);
									CURRENT_Vortex_life  = Vortex_life;
									ATTRACTOR.Vortex_life = Vortex_life;
									
									
									GUI.TextArea(new Rect( ATTRACTOR_x - 10, ATTRACTOR_Y + 40 - 20, 180, 20), "Vortex angular vel.: "+ CURRENT_Vortex_angularvelocity);
									Vortex_angularvelocity = GUI.HorizontalSlider(new Rect(ATTRACTOR_x - 5, ATTRACTOR_Y + 40, 100, 30), CURRENT_Vortex_angularvelocity, 0f, 160f);
									CURRENT_Vortex_angularvelocity  = Vortex_angularvelocity;
									ATTRACTOR.Vortex_angularvelocity = Vortex_angularvelocity;
									
									GUI.TextArea(new Rect( ATTRACTOR_x - 10, ATTRACTOR_Y + 80 - 20, 180, 20), "Vortex scale: " + CURRENT_Vortex_scale);
									Vortex_scale = GUI.HorizontalSlider(new Rect( ATTRACTOR_x - 5 , ATTRACTOR_Y + 80, 100, 30), CURRENT_Vortex_scale, 0f, 0.08f);
									CURRENT_Vortex_scale  = Vortex_scale;
									ATTRACTOR.Vortex_scale = Vortex_scale;
									
									GUI.TextArea(new Rect( ATTRACTOR_x - 10, ATTRACTOR_Y + 120 - 20, 180, 20), "Vortex size: " + CURRENT_Vortex_center_size);
									Vortex_center_size = GUI.HorizontalSlider(new Rect( ATTRACTOR_x - 5, ATTRACTOR_Y + 120 , 100, 30), CURRENT_Vortex_center_size, 0f, 25f);
									CURRENT_Vortex_center_size  = Vortex_center_size;
									ATTRACTOR.Vortex_center_size = Vortex_center_size;
									
									GUI.TextArea(new Rect( ATTRACTOR_x - 10, ATTRACTOR_Y + 160 -20 , 180, 20), "Vortex color: "+ CURRENT_Vortex_center_color);
									// Color channels are edited in the mirror only. Once all three
									// are read, the component receives a new Color built from
									// them.
									Vortex_center_color.x = GUI.HorizontalSlider(new Rect( ATTRACTOR_x - 5, ATTRACTOR_Y + 160, 100, 30), CURRENT_Vortex_center_color.x, 0f, 1f);
									CURRENT_Vortex_center_color.x  = Vortex_center_color.x;
									
									Vortex_center_color.y = GUI.HorizontalSlider(new Rect( ATTRACTOR_x - 5, ATTRACTOR_Y + 32 + 160, 100, 30), CURRENT_Vortex_center_color.y, 0f, 1f);
									CURRENT_Vortex_center_color.y  = Vortex_center_color.y;
									
									Vortex_center_color.z= GUI.HorizontalSlider(new Rect( ATTRACTOR_x - 5, ATTRACTOR_Y + 64 + 160, 100, 30), CURRENT_Vortex_center_color.z, 0f, 1f);
									CURRENT_Vortex_center_color.z  = Vortex_center_color.z;
									
									// The three-argument Color constructor sets alpha to 1,
									// replacing whatever alpha the attractor had.
									ATTRACTOR.Vortex_center_color = new Color(Vortex_center_color.x, Vortex_center_color.y, Vortex_center_color.z);
									
									// A third block, placed below the second column.
									ATTRACTOR_x = 140;
									ATTRACTOR_Y = 220;									
									label = "Remove Color";
									if(!ATTRACTOR.Color_force)//toggle updated
									{
										label = "Color affected";	
									} 
									if (GUI.Button(new Rect(ATTRACTOR_x  + 130, ATTRACTOR_Y + 80 + 20  + 70, 100, 20), label))
									{
									   if(!ATTRACTOR.Color_force){
											ATTRACTOR.Color_force = true;
											CURRENT_Color_force = true;
											
									   	}else {
											ATTRACTOR.Color_force = false;
											CURRENT_Color_force = false;
									   	}
									}
									GUI.TextArea(new Rect(ATTRACTOR_x + 130, ATTRACTOR_Y + 140 - 20  +70, 180, 20), "Vortex color: "+ CURRENT_Force_color);
									Force_color.x = GUI.HorizontalSlider(new Rect(ATTRACTOR_x +130, ATTRACTOR_Y + 140  +70, 100, 30), CURRENT_Force_color.x, 0f, 1f);
									CURRENT_Force_color.x  = Force_color.x;
									
									Force_color.y = GUI.HorizontalSlider(new Rect(ATTRACTOR_x +130, ATTRACTOR_Y + 32 + 140 + 70, 100, 30), CURRENT_Force_color.y, 0f, 1f);
									CURRENT_Force_color.y  = Force_color.y;
									
									Force_color.z = GUI.HorizontalSlider(new Rect(ATTRACTOR_x +130, ATTRACTOR_Y + 64 + 140  + 70, 100, 30), CURRENT_Force_color.z, 0f, 1f);
									CURRENT_Force_color.z  = Force_color.z;
									
									// The force color is rebuilt the same way, with alpha 1.
									ATTRACTOR.Force_color = new Color(Force_color.x, Force_color.y, Force_color.z);
									
								}

							}else
							{
								// Star attractors get one column of trail sliders, each following
								// the same mirror, slider and component round trip.
								ATTRACTOR_x = 55;
								ATTRACTOR_Y = 140;

								GUI.TextArea(new Rect(ATTRACTOR_x, ATTRACTOR_Y -20, 180, 20), "Affect dist.: "+ CURRENT_affectDistance);
								affectDistance = GUI.HorizontalSlider (new Rect (ATTRACTOR_x, ATTRACTOR_Y, 100, 30), CURRENT_affectDistance, 0f, 400f);
								CURRENT_affectDistance  = affectDistance;
								ATTRACTOR.affectDistance = affectDistance;
								
								GUI.TextArea(new Rect(ATTRACTOR_x, ATTRACTOR_Y + 40 -20, 180, 20), "Trail dist.: "+ CURRENT_star_trail_dist);
								star_trail_dist = GUI.HorizontalSlider (new Rect (ATTRACTOR_x, ATTRACTOR_Y + 40, 100, 30), CURRENT_star_trail_dist, 0f, 15f);
								CURRENT_star_trail_dist  = star_trail_dist;
								ATTRACTOR.star_trail_dist = star_trail_dist;
								
								GUI.TextArea(new Rect(ATTRACTOR_x, ATTRACTOR_Y + 400 -20, 180, 20), "Star trails: "+ CURRENT_star_trails);
								// Truncated to whole trails from 0 to 50; this slider is drawn
								// below the other trail sliders, at offset 400.
								star_trails = (int)GUI.HorizontalSlider (new Rect (ATTRACTOR_x, ATTRACTOR_Y + 400, 100, 30), CURRENT_star_trails, 0f, 50f);
								CURRENT_star_trails  = star_trails;
								ATTRACTOR.star_trails = star_trails;
								
								GUI.TextArea(new Rect(ATTRACTOR_x, ATTRACTOR_Y + 80 -20, 180, 20), "Star Trail dist.: "+ CURRENT_trail_distance);
								trail_distance = GUI.HorizontalSlider (new Rect (ATTRACTOR_x, ATTRACTOR_Y + 80, 100, 30), CURRENT_trail_distance, 0f, 10f);
								CURRENT_trail_distance  = trail_distance;
								ATTRACTOR.trail_distance = trail_distance;
								
								GUI.TextArea(new Rect(ATTRACTOR_x, ATTRACTOR_Y +120 -20, 180, 20), "Trail speed: "+ CURRENT_speed_of_trail);
								speed_of_trail = GUI.HorizontalSlider (new Rect (ATTRACTOR_x, ATTRACTOR_Y + 120, 100, 30), CURRENT_speed_of_trail, 0f, 100f);
								CURRENT_speed_of_trail  = speed_of_trail;
								ATTRACTOR.speed_of_trail = speed_of_trail;
								
								GUI.TextArea(new Rect(ATTRACTOR_x, ATTRACTOR_Y + 160 -20, 180, 20), "Dist. of trail: "+ CURRENT_distance_of_trail);
								distance_of_trail = GUI.HorizontalSlider (new Rect (ATTRACTOR_x, ATTRACTOR_Y +  160, 100, 30),CURRENT_distance_of_trail, 0f, 2f);
								CURRENT_distance_of_trail  = distance_of_trail;
								ATTRACTOR.distance_of_trail = distance_of_trail;
								
								GUI.TextArea(new Rect(ATTRACTOR_x, ATTRACTOR_Y + 200 -20, 180, 20), "Trail length: "+ CURRENT_trail_length_out);
								 trail_length_out = GUI.HorizontalSlider (new Rect (ATTRACTOR_x, ATTRACTOR_Y + 200, 100, 30), CURRENT_trail_length_out, 0f, 10f);
								CURRENT_trail_length_out  = trail_length_out;
								ATTRACTOR.trail_length_out = trail_length_out;
								
								GUI.TextArea(new Rect(ATTRACTOR_x, ATTRACTOR_Y + 240 -20, 180, 20), "Trail size: "+ CURRENT_size_of_trail_out);
								size_of_trail_out = GUI.HorizontalSlider (new Rect (ATTRACTOR_x, ATTRACTOR_Y + 240, 100, 30), CURRENT_size_of_trail_out, 0f, 0.01f);
								CURRENT_size_of_trail_out  = size_of_trail_out;
								ATTRACTOR.size_of_trail_out = size_of_trail_out;
								
								GUI.TextArea(new Rect(ATTRACTOR_x, ATTRACTOR_Y + 280 -20, 180, 20), "Trail between dist.: "+ CURRENT_distance_between_trail);
								distance_between_trail = GUI.HorizontalSlider (new Rect (ATTRACTOR_x, ATTRACTOR_Y + 280, 100, 30), CURRENT_distance_between_trail, 0f, 3f);
								CURRENT_distance_between_trail  = distance_between_trail;
								ATTRACTOR.distance_between_trail = distance_between_trail;
								
								GUI.TextArea(new Rect(ATTRACTOR_x, ATTRACTOR_Y + 320 -20, 180, 20), "Vertical sepration: "+ CURRENT_vertical_trail_separation);
								vertical_trail_separation = GUI.HorizontalSlider (new Rect (ATTRACTOR_x, ATTRACTOR_Y + 320, 100, 30), CURRENT_vertical_trail_separation, 0f, 4f);
								CURRENT_vertical_trail_separation  = vertical_trail_separation;
								ATTRACTOR.vertical_trail_separation = vertical_trail_separation;
								
								GUI.TextArea(new Rect(ATTRACTOR_x, ATTRACTOR_Y + 360 - 20, 180, 20), "Trail smoothness: "+ CURRENT_smooth_trail);
								smooth_trail = GUI.HorizontalSlider (new Rect (ATTRACTOR_x, ATTRACTOR_Y + 360, 100, 30), CURRENT_smooth_trail, 0f, 10f);
								CURRENT_smooth_trail  = smooth_trail;
								ATTRACTOR.smooth_trail = smooth_trail;
							}

							
						}
						
						// Image panel for counters 20 or 21. When both image components exist,
						// both sets of sliders occupy the same rectangles and share the CURRENT_
						// mirrors.
						if(PROJECTILES_COUNTER == Spawn_time_Y)
						{
							if(IMAGE_PARTICLE !=null)
						    {
								GUI.TextArea(new Rect( 5, 190, 100, 20), "Particle size" );
								// Particle size runs from 0.05 to 1.5, depth from -70 to 70 and
								// scale from 1 to 30. Each value is written to the static image
								// component and to the shared mirrors.
								IMAGE_PARTICLE_RADIUS = GUI.HorizontalSlider (new Rect (10, 210, 100, 30), CURRENT_IMAGE_PARTICLE_RADIUS, 0.05F, 1.5F);
								CURRENT_IMAGE_PARTICLE_RADIUS  = IMAGE_PARTICLE_RADIUS;
								IMAGE_PARTICLE.PARTICLE_SIZE = IMAGE_PARTICLE_RADIUS;
								
								GUI.TextArea(new Rect( 5, 230, 100, 20), "Depth" );
								IMAGE_PARTICLE_DEPTH = GUI.HorizontalSlider (new Rect (10, 250, 100, 30), CURRENT_IMAGE_PARTICLE_DEPTH, -70F, 70F);
								CURRENT_IMAGE_PARTICLE_DEPTH  = IMAGE_PARTICLE_DEPTH;
								IMAGE_PARTICLE.DEPTH_FACTOR = IMAGE_PARTICLE_DEPTH;
								
								GUI.TextArea(new Rect( 5, 270, 100, 20), "Scale" );
								IMAGE_PARTICLE_SCALE = GUI.HorizontalSlider (new Rect (10, 290, 100, 30), CURRENT_IMAGE_PARTICLE_SCALE, 1F, 30F);
								CURRENT_IMAGE_PARTICLE_SCALE  = IMAGE_PARTICLE_SCALE;
								IMAGE_PARTICLE.SCALE_FACTOR = IMAGE_PARTICLE_SCALE;
						 	}
						 	
						 	// The dynamic component gets the same three sliders, plus the explode
						 	// toggle.
						 	if(IMAGE_PARTICLE_DYNAMIC !=null)
						    {
								GUI.TextArea(new Rect( 5, 190, 100, 20), "Particle size" );
								IMAGE_PARTICLE_RADIUS = GUI.HorizontalSlider (new Rect (10, 210, 100, 30), CURRENT_IMAGE_PARTICLE_RADIUS, 0.05F, 1.5F);
								CURRENT_IMAGE_PARTICLE_RADIUS  = IMAGE_PARTICLE_RADIUS;
								IMAGE_PARTICLE_DYNAMIC.PARTICLE_SIZE = IMAGE_PARTICLE_RADIUS;
								
								GUI.TextArea(new Rect( 5, 230, 100, 20), "Depth" );
								IMAGE_PARTICLE_DEPTH = GUI.HorizontalSlider (new Rect (10, 250, 100, 30), CURRENT_IMAGE_PARTICLE_DEPTH, -70F, 70F);
								CURRENT_IMAGE_PARTICLE_DEPTH  = IMAGE_PARTICLE_DEPTH;
								IMAGE_PARTICLE_DYNAMIC.DEPTH_FACTOR = IMAGE_PARTICLE_DEPTH;
								
								GUI.TextArea(new Rect( 5, 270, 100, 20), "Scale" );
								IMAGE_PARTICLE_SCALE = GUI.HorizontalSlider (new Rect (10, 290, 100, 30), CURRENT_IMAGE_PARTICLE_SCALE, 1F, 30F);
								CURRENT_IMAGE_PARTICLE_SCALE  = IMAGE_PARTICLE_SCALE;
								IMAGE_PARTICLE_DYNAMIC.SCALE_FACTOR = IMAGE_PARTICLE_SCALE;
								
								label = "Explode";
								// The label reads Explode while Changing_texture is true and
								// Reform while it is false; the click flips the flag and its
								// mirror.
								if(!IMAGE_PARTICLE_DYNAMIC.Changing_texture)//toggle updated
								{
									label = "Reform";
									
								} 
								
								if (GUI.Button(new Rect(5, 310, 100, 20), label))
								{
								   if(!IMAGE_PARTICLE_DYNAMIC.Changing_texture){
										IMAGE_PARTICLE_DYNAMIC.Changing_texture = true;
										CURRENT_IMAGE_PARTICLE_CHANGE = true;
										
								   	}else if(IMAGE_PARTICLE_DYNAMIC.Changing_texture){
										IMAGE_PARTICLE_DYNAMIC.Changing_texture = false;
										CURRENT_IMAGE_PARTICLE_CHANGE = false;
								   }
								}
						 	}
							
						}
						
						
						// Aura panel, shown for counter 23 only.
						if(PROJECTILES_COUNTER == Scale_factor_Y)
						{
							if(AURA!=null)
						 	{
								GUI.TextArea(new Rect( 5, 200, 100, 20), "Aura radius" );
								AURA_RADIUS = GUI.HorizontalSlider (new Rect (10, 220, 100, 30), CURRENT_AURA_RADIUS, 0.1F, 20F);
								CURRENT_AURA_RADIUS  = AURA_RADIUS  ;
								AURA.Circle_radius = AURA_RADIUS ;
								
								GUI.TextArea(new Rect( 5, 240, 100, 20), "Height above ground" );
								AURA_HEIGHT = GUI.HorizontalSlider (new Rect (10, 260, 100, 30),  CURRENT_AURA_HEIGHT, 0F, 20F);
								CURRENT_AURA_HEIGHT  = AURA_HEIGHT ;
								AURA.Dist_Above_Terrain = AURA_HEIGHT ;
								
								label = "Fix Circle";
								// The label is Loosen Circle while is_target is true and Fix
								// Circle while it is false; the click flips is_target.
								if(AURA.is_target)//toggle updated
								{
									label = "Loosen Circle";
									
								} 
								if (GUI.Button(new Rect(105, 280, 100, 20), label))
								{
								   if(!AURA.is_target){
										AURA.is_target = true;
										
								   	}else if(AURA.is_target){
										AURA.is_target = false;
								   	}
								}
								
								GUI.TextArea(new Rect( 105, 200, 100, 20), "Aura spread" );
								AURA_SPREAD = GUI.HorizontalSlider (new Rect (110, 220, 100, 30), CURRENT_AURA_SPREAD, 0F, 20F);
								CURRENT_AURA_SPREAD  = AURA_SPREAD  ;
								AURA.spread = AURA_SPREAD ;
								
								// The loosen slider is drawn only while the circle is not a
								// target. Its value is cast to whole steps from 1 to 200.
								if(!AURA.is_target)
								{
									GUI.TextArea(new Rect( 105, 240, 100, 20), "Loosen form" );
									AURA_LOOSEN = (int)GUI.HorizontalSlider (new Rect (110, 260, 150, 30),CURRENT_AURA_LOOSEN, 1, 200);
									CURRENT_AURA_LOOSEN  = AURA_LOOSEN  ;
									AURA.loosen_circle = AURA_LOOSEN ;
								}
							}						
						}

						// Skinned panel, shown for any clone with a SKinnedGAmeobjEmit except at
						// counter 33.
						if(SKINNED!=null && !(PROJECTILES_COUNTER == 33))
						{
							
							int ParticleX = 35;
							label = "Revive particles";
							// The label is Particles Persistent while extend_life is true and
							// Particles Renewed otherwise, so the initial text is always replaced.
							if(SKINNED.extend_life)//toggle updated
							{
								label = "Particles Persistent";
								
							} else{
								label = "Particles Renewed";
							}
							
							if (GUI.Button(new Rect( 2 * buttonWidth + ParticleX + 6, buttonHeight + 240 + 40, buttonWidth + 100, 30), label ))
							{
							   if(SKINNED.extend_life){
									SKINNED.extend_life = false;
									
							   	}else {
									SKINNED.extend_life= true;
							   }
							}
							label = "Particles hidden";
							// Reads and flips the renderer of the emitter's particle system
							// through the component shortcut properties, so the emitter's
							// GameObject needs a ParticleSystem.
							if(  SKINNED.gameObject.particleSystem.renderer.enabled ) {
								label = "Particles shown";
							}
							if (GUI.Button(new Rect( 2 * buttonWidth + ParticleX, buttonHeight + 240 + 80, 150, 17),label))
							{
								if( SKINNED.gameObject.particleSystem.renderer.enabled ) { 
									SKINNED.gameObject.particleSystem.renderer.enabled = false; 
								} else { 
									SKINNED.gameObject.particleSystem.renderer.enabled = true; 
								} 
							}

							// This button and the similar empty ones act as captions for the
							// slider beneath them; clicking does nothing.
							if (GUI.Button(new Rect( 2 * buttonWidth + ParticleX, buttonHeight + 240, 150, 17),"Settle speed" ))
						    {
								
						    }
							// Read directly from the component rather than from a mirror, in the
							// range 0 to 1.
							SKinned_return_speed = GUI.HorizontalSlider (new Rect (2 * buttonWidth + ParticleX, buttonHeight + 260, 150, 17),SKINNED.Return_speed , 0.00f, 1.0f);
							SKINNED.Return_speed = SKinned_return_speed;
							
						}
						// Spline panel, shown whenever a placer is cached.
						if(SplineParticlePlacer != null)
						{
							if (GUI.Button(new Rect(10 , 200, 120, 17),"Interpolate Steps" ))
						    {
								
						    }
							// Cast to whole steps from 1 to 15.
							Spline_Interpolate = (int)GUI.HorizontalSlider (new Rect (10 , 220, 160, 17),SplineParticlePlacer.Interpolate_steps, 1f, 15f);
							SplineParticlePlacer.Interpolate_steps = Spline_Interpolate;
							
			
							// Extra spline controls appear only for counter 50, where the spawn
							// paths took the placer and spline from the clone.
							if(PROJECTILES_COUNTER == 50)
							{
								if (GUI.Button(new Rect(10 , 240, 120, 17),"Add point" ))
							    {								
									if(Phoenix_Spline != null){
										Phoenix_Spline.With_manip = true;
								  		Phoenix_Spline.Add_point = true;
									}
							    }
								
								if (GUI.Button(new Rect( 10, 260, 120, 17),"Grow size" ))
							    {
								
							    }
								// The grow slider spans 0.005 to 0.05. Reset grow below assigns 1,
								// which lies beyond this slider's maximum.
								Spline_grow = GUI.HorizontalSlider (new Rect (10 , 280, 160, 17),SplineParticlePlacer.Reduce_factor , 0.005f, 0.05f);
								SplineParticlePlacer.Reduce_factor = Spline_grow;
								
								if (GUI.Button(new Rect( 10, 300, 120, 17),"Reset grow" ))
							    {
								   SplineParticlePlacer.Reduce_factor = 1f;
							    }
								
								if (GUI.Button(new Rect( 10, 320, 120, 17),"Particle size" ))
							    {
								
							    }
								// Edits the start size of the placer's particle system between 0.5
								// and 5.
								Particle_size = GUI.HorizontalSlider (new Rect (10 , 340, 160, 17),SplineParticlePlacer.gameObject.particleSystem.startSize , 0.5f, 5f);
								SplineParticlePlacer.gameObject.particleSystem.startSize = Particle_size;
								
								if (GUI.Button(new Rect( 10, 360, 120, 17),"Spline Quality" ))
							    {
								
							    }
								Spline_Quality = (int)GUI.HorizontalSlider (new Rect (10 , 380, 160, 17),Phoenix_Spline.CurveQuality , 5f, 16f);
								Phoenix_Spline.CurveQuality = Spline_Quality;
							}
						}
						// Rows 240 to 280 are also used by the counter-50 spline controls; the
						// counter test keeps the two from being drawn together.
						if(Phoenix_Spline != null && PROJECTILES_COUNTER != 50)//Only need to check this - since depends on spline
						{
							string label2 = "ACCELERATE ON";
							if(!Phoenix_Spline.Accelerate)//toggle updated
							{
								label2 = "ACCELERATE OFF";
							
							} 
						
							if (GUI.Button(new Rect(10 , 240, 100, 17),"Speed" ))
						    {
								
						    }
							PHOENIX_SPEED = GUI.HorizontalSlider (new Rect (10 , 260, 160, 17),Phoenix_Spline.Motion_Speed, 0.1f, 5f);
							Phoenix_Spline.Motion_Speed = PHOENIX_SPEED;
							// The label reads ACCELERATE ON while Accelerate is true; the click
							// flips it.
							if (GUI.Button(new Rect(10 , 280, 160, 17), label2 ))
							{
							    if(Phoenix_Spline.Accelerate){
									Phoenix_Spline.Accelerate = false;
									
							    }else {
									Phoenix_Spline.Accelerate = true;
							    }
							}
							
						}
						// Scatter panel for counter 8. The same controls appear at the same
						// positions in the flame panel further down.
						if(PROJECTILES_COUNTER == 8)
						{
							int ParticleX = 35;
							
							if(Gameobject_SCATTER != null)
							{
								if (GUI.Button(new Rect(2 *buttonWidth + ParticleX,buttonHeight + 200,150, 17),"Extend Scatter range" ))
							    {
								
							    }
								// Scatter range from 1 to 100, read directly from the component.
								Scatter_extend = GUI.HorizontalSlider (new Rect (2 *buttonWidth + ParticleX,buttonHeight + 220,150, 17),Gameobject_SCATTER.extend, 1f, 100f);
								Gameobject_SCATTER.extend = Scatter_extend;

								
								if (GUI.Button(new Rect(2 *buttonWidth + ParticleX,buttonHeight + 240,150, 17),"Settle speed" ))
							    {
								
							    }
								Scatter_settle = GUI.HorizontalSlider (new Rect (2 *buttonWidth + ParticleX,buttonHeight + 260,150, 17),Gameobject_SCATTER.Return_speed, 0.005f, 0.1f);
								Gameobject_SCATTER.Return_speed = Scatter_settle;
								
								label = "Position free";
								
								// Each toggle below labels the current state and flips one flag on
								// the scatter component.
								if(Gameobject_SCATTER.fix_initial)//toggle updated
								{
									label = "Position Fixed";
									
								}
								if (GUI.Button(new Rect(2 *buttonWidth + ParticleX, buttonHeight + 280, 150, 17), label ))
								{
								   if(Gameobject_SCATTER.fix_initial){
										Gameobject_SCATTER.fix_initial = false;
										
								   	}else {
										Gameobject_SCATTER.fix_initial = true;
								   }
								}
								
								label = "Projection conformed";
								
								if(Gameobject_SCATTER.letloose)//toggle updated
								{
									label = "Particles freed";
									
								}
								if (GUI.Button(new Rect(2 *buttonWidth + ParticleX, buttonHeight + 300, 150, 17), label ))
								{
								   if(Gameobject_SCATTER.letloose){
										Gameobject_SCATTER.letloose = false;
										
								   	}else {
										Gameobject_SCATTER.letloose = true;
								   }
								}
								
								label = "Gavity off";
								
								if(Gameobject_SCATTER.Gravity_Mode)//toggle updated
								{
									label = "Gavity on";
									
								}
								if (GUI.Button(new Rect(2 *buttonWidth + ParticleX, buttonHeight + 320, 150, 17), label ))
								{
								   if(Gameobject_SCATTER.Gravity_Mode){
										Gameobject_SCATTER.Gravity_Mode = false;
										
								   	}else {
										Gameobject_SCATTER.Gravity_Mode = true;
								   }
								}
								
								label = "Not Following";
								
								if(Gameobject_SCATTER.follow_particles)//toggle updated
								{
									label = "Following particles";
									
								}
								if (GUI.Button(new Rect(2 *buttonWidth + ParticleX, buttonHeight + 340, 150, 17), label ))
								{
								   if(Gameobject_SCATTER.follow_particles){
										Gameobject_SCATTER.follow_particles = false;
										
								   	}else {
										Gameobject_SCATTER.follow_particles = true;
								   }
								}
								
								label = "Colliders on";
								
								if(Gameobject_SCATTER.Remove_colliders)//toggle updated
								{
									label = "Colliders off";
									
								}
								if (GUI.Button(new Rect(2 *buttonWidth + ParticleX, buttonHeight + 360, 150, 17), label ))
								{
								   if(Gameobject_SCATTER.Remove_colliders){
										Gameobject_SCATTER.Remove_colliders = false;
										
								   	}else {
										Gameobject_SCATTER.Remove_colliders = true;
								   }
								}
								
								label = "Particles hidden";
								if(  Gameobject_SCATTER.gameObject.particleSystem.renderer.enabled ) {
									label = "Particles shown";
								}
								if (GUI.Button(new Rect( 2 * buttonWidth + ParticleX, buttonHeight + 380, 150, 17),label))
								{
									if( Gameobject_SCATTER.gameObject.particleSystem.renderer.enabled ) { 
										Gameobject_SCATTER.gameObject.particleSystem.renderer.enabled = false; 
									} else { 
										Gameobject_SCATTER.gameObject.particleSystem.renderer.enabled = true; 
									} 
								}
								
								//Grass speed

								if (GUI.Button(new Rect(2 *buttonWidth + ParticleX,buttonHeight + 400,150, 17),"Wind speed" ))
							    {
								
							    }
								Grass_speed = GUI.HorizontalSlider (new Rect (2 *buttonWidth + ParticleX,buttonHeight + 420,150, 17),Gameobject_SCATTER.Wind_speed, 0.05f, 3.1f);
								Gameobject_SCATTER.Wind_speed = Grass_speed;
							}
						}
						// Phoenix is hidden for counters 7, 10 and 0 and for the Step_profile_Y
						// values 11 and 15, and shown for every other counter. The active check
						// avoids calling SetActive on every GUI event once the state is already
						// right.
						if(PROJECTILES_COUNTER == Step_profile_Y || PROJECTILES_COUNTER == 7
							|| PROJECTILES_COUNTER == Y || PROJECTILES_COUNTER == 0)
						{
							
							if(Phoenix.activeInHierarchy){
								
								Phoenix.SetActive(false);
							
						   	}
						} else {
							
							if(!Phoenix.activeInHierarchy){
								Phoenix.SetActive(true);
						   	}
						}
						
						//The FLAMER is treated just .like One of the propagating materials
						if( (PROJECTILES_COUNTER == Step_profile_Y || PROJECTILES_COUNTER == Y ||  PROJECTILES_COUNTER == 0)
							&& (Projectile5_FLAMMABLES != null || PROJECTILES_COUNTER == Y))
						{
							// Flame panel for counters 10, 0 and 11 or 15. Counter 10 (Y) gets the
							// panel even without a flame object but never the Flame button; the
							// other counters need Projectile5_FLAMMABLES.
							label = "Flame on";
							if(PROJECTILES_COUNTER != Y )//For the propagation emitter don't activate
							{
							
								if(Projectile5_FLAMMABLES.gameObject.activeInHierarchy)
								{
									label = "Flame off";
								}else{
									
									label = "Flame on";
								}
							
								if (GUI.Button(new Rect(2 *buttonWidth+ 188,buttonHeight + 160, buttonWidth + 50, 30), label ))
								{
									// Refreshes the flame object from the current FLAMER_Particle
									// before flipping its active state.
									if(FLAMER_Particle != null && FLAMER_Particle.gameObject != null)
										Projectile5_FLAMMABLES = FLAMER_Particle.gameObject;
									
									if(FLAMER_Particle.gameObject != null){
										
										if(Projectile5_FLAMMABLES.gameObject.activeInHierarchy)
										{
							
											Projectile5_FLAMMABLES.gameObject.SetActive(false);

										
										}else{
										
											Projectile5_FLAMMABLES.gameObject.SetActive(true);

									   	}
									}
							   }
							}
							
							int ParticleX = 35;
							// The gravity and vortex buttons need both attractors cached.
							if(AttractorTurbulant1 != null && AttractorTurbulant2 != null )
							{
								 
								//FORCE AFFECTORS
								if(AttractorTurbulant1.enabled)
								{
									label = "Gravity on";
								}else{
																			
									label = "Gravity off";
								}
							
								if (GUI.Button(new Rect(2 *buttonWidth+ ParticleX, buttonHeight + 160, buttonWidth + 45, 30), label ))
								{
									// Turning gravity on turns the vortex off, and the vortex
									// button does the reverse, so these buttons never leave both
									// on. Either can be turned off alone, which leaves neither on.
									if(AttractorTurbulant1.enabled)
									{
						
										AttractorTurbulant1.enabled = false;

										
									}else{
										
										AttractorTurbulant1.enabled = true;
										AttractorTurbulant2.enabled = false;
								   	}
									
							   }
								
								if(AttractorTurbulant2.enabled)
								{
									label = "Vortex on";
								}else{
																			
									label = "Vortex off";
								}
							
								if (GUI.Button(new Rect(2 *buttonWidth+ ParticleX + 76, buttonHeight + 160, buttonWidth + 45, 30), label ))
								{
									if(AttractorTurbulant2.enabled)
									{
						
										AttractorTurbulant2.enabled = false;

									}else{
										
										AttractorTurbulant2.enabled = true;
										AttractorTurbulant1.enabled = false;
								   	}
									
							   }
							}
						
							//PARTICLE SCATTER
							if(Gameobject_SCATTER != null)
							{
								// The same scatter controls as in the counter-8 panel, shown for
								// the flame panel's counters.
								if (GUI.Button(new Rect(2 *buttonWidth + ParticleX,buttonHeight + 200,150, 17),"Extend Scatter range" ))
							    {
								
							    }
								Scatter_extend = GUI.HorizontalSlider (new Rect (2 *buttonWidth + ParticleX,buttonHeight + 220,150, 17),Gameobject_SCATTER.extend, 1f, 100f);
								Gameobject_SCATTER.extend = Scatter_extend;

								
								if (GUI.Button(new Rect(2 *buttonWidth + ParticleX,buttonHeight + 240,150, 17),"Settle speed" ))
							    {
								
							    }
								Scatter_settle = GUI.HorizontalSlider (new Rect (2 *buttonWidth + ParticleX,buttonHeight + 260,150, 17),Gameobject_SCATTER.Return_speed, 0.005f, 0.1f);
								Gameobject_SCATTER.Return_speed = Scatter_settle;
								
								string label2 = "Position free";
								
								if(Gameobject_SCATTER.fix_initial)//toggle updated
								{
									label2 = "Position Fixed";
									
								}
								if (GUI.Button(new Rect(2 *buttonWidth + ParticleX, buttonHeight + 280, 150, 17), label2 ))
								{
								   if(Gameobject_SCATTER.fix_initial){
										Gameobject_SCATTER.fix_initial = false;
										
								   	}else {
										Gameobject_SCATTER.fix_initial = true;
								   }
								}
								
								label2 = "Projection conformed";
								
								if(Gameobject_SCATTER.letloose)//toggle updated
								{
									label2 = "Particles freed";
									
								}
								if (GUI.Button(new Rect(2 *buttonWidth + ParticleX, buttonHeight + 300, 150, 17), label2 ))
								{
								   if(Gameobject_SCATTER.letloose){
										Gameobject_SCATTER.letloose = false;
										
								   	}else {
										Gameobject_SCATTER.letloose = true;
								   }
								}
								
								label2 = "Gavity off";
								
								if(Gameobject_SCATTER.Gravity_Mode)//toggle updated
								{
									label2 = "Gavity on";
									
								}
								if (GUI.Button(new Rect(2 *buttonWidth + ParticleX, buttonHeight + 320, 150, 17), label2 ))
								{
								   if(Gameobject_SCATTER.Gravity_Mode){
										Gameobject_SCATTER.Gravity_Mode = false;
										
								   	}else {
										Gameobject_SCATTER.Gravity_Mode = true;
								   }
								}
								
								label2 = "Not Following";
								
								if(Gameobject_SCATTER.follow_particles)//toggle updated
								{
									label2 = "Following particles";
									
								}
								if (GUI.Button(new Rect(2 *buttonWidth + ParticleX, buttonHeight + 340, 150, 17), label2 ))
								{
								   if(Gameobject_SCATTER.follow_particles){
										Gameobject_SCATTER.follow_particles = false;
										
								   	}else {
										Gameobject_SCATTER.follow_particles = true;
								   }
								}
								
								label2 = "Colliders on";
								
								if(Gameobject_SCATTER.Remove_colliders)//toggle updated
								{
									label2 = "Colliders off";
									
								}
								if (GUI.Button(new Rect(2 *buttonWidth + ParticleX, buttonHeight + 360, 150, 17), label2 ))
								{
								   if(Gameobject_SCATTER.Remove_colliders){
										Gameobject_SCATTER.Remove_colliders = false;
										
								   	}else {
										Gameobject_SCATTER.Remove_colliders = true;
								   }
								}

								label = "Particles hidden";
								if(  Gameobject_SCATTER.gameObject.particleSystem.renderer.enabled ) {
									label = "Particles shown";
								}
								if (GUI.Button(new Rect( 2 * buttonWidth + ParticleX, buttonHeight + 380, 150, 17),label))
								{
									if( Gameobject_SCATTER.gameObject.particleSystem.renderer.enabled ) { 
										Gameobject_SCATTER.gameObject.particleSystem.renderer.enabled = false; 
									} else { 
										Gameobject_SCATTER.gameObject.particleSystem.renderer.enabled = true; 
									} 
								}
								//Turbulance
								if(AttractorTurbulant1 != null)
								{
									 
									// Lerp velocity toggle for the first attractor. It is drawn
									// only when the scatter component also exists, because it sits
									// inside that block.
									if(AttractorTurbulant1.Lerp_velocity)
									{
										label = "Lerp Velocity on";
									}else{
																				
										label = "Lerp Velocity off";
									}
								
									if (GUI.Button(new Rect(2 *buttonWidth+ ParticleX, buttonHeight + 400, 150, 19), label ))
									{
										if(AttractorTurbulant1.Lerp_velocity)
										{
							
											AttractorTurbulant1.Lerp_velocity = false;

											
										}else{
											
											AttractorTurbulant1.Lerp_velocity = true;
									   	}
										
								   }
									
									// The label depends on the interval: 0 gives every frame, 1
									// every other frame and 2 the counted form. The slider below
									// truncates, so 2 is reached only at the slider's right end.
									label = "Update every frame";
									if(AttractorTurbulant1.Time_to_update == 1)
									{
										label = "Update every other frame";
									}
									if(AttractorTurbulant1.Time_to_update == 2)
									{
										label = "Update every " + AttractorTurbulant1.Time_to_update + "ond frame";
									}
									
									if (GUI.Button(new Rect(2 *buttonWidth + ParticleX - 10, buttonHeight + 420, 160, 17),label))
								    {
								
								    }
									Update_interval = (int)GUI.HorizontalSlider (new Rect (2 *buttonWidth + ParticleX,buttonHeight + 440,150, 17),AttractorTurbulant1.Time_to_update , 0f, 2f);
									AttractorTurbulant1.Time_to_update = Update_interval;

								}
							
							
							
								// For the Step_profile_Y counters only, this slider sets the
								// gravity modifier of the scatter object's particle system, from 0
								// to 5.
								if(PROJECTILES_COUNTER == Step_profile_Y)
								{
									if (GUI.Button(new Rect(2 *buttonWidth + ParticleX,buttonHeight + 460,150, 17),"Gravity" ))
								    {
									
								    }
									Gravity = GUI.HorizontalSlider (new Rect (2 *buttonWidth + ParticleX,buttonHeight + 480,150,17),Gameobject_SCATTER.gameObject.particleSystem.gravityModifier, 0f, 5f);
									Gameobject_SCATTER.gameObject.particleSystem.gravityModifier = Gravity;
								}
								// For the Step_profile_Y counters, when a flame placer exists,
								// this slider sets FLAMER_Particle.Delay between 4 and 40.
								if(PROJECTILES_COUNTER == Step_profile_Y && FLAMER_Particle != null)
								{
									if (GUI.Button(new Rect(2 *buttonWidth + ParticleX,buttonHeight + 500,180, 17),"Flame performance factor" ))
								    {
									
								    }
									DelayFLAME = GUI.HorizontalSlider (new Rect (2 *buttonWidth + ParticleX,buttonHeight + 520,150, 17),FLAMER_Particle.Delay, 4f, 40f);
									FLAMER_Particle.Delay = DelayFLAME;
								}
							
							}//!=null
							
						}

				}
			}
		}
	}
}
