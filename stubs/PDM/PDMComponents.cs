// Stand-in for the PDM particle asset's components (namespace Nordarex.PDM; the asset is not available here):
// plain components that keep the settings the scripts set and read, and move no particles.
using UnityEngine;

namespace Nordarex.PDM
{
	public class ThirdPersonCameraPDM : MonoBehaviour
	{
		public float distance;
		public float height;
	}

	public class SplinerP : MonoBehaviour
	{
		public bool With_manip;
		public bool Add_point;
		public int CurveQuality;
		public float Motion_Speed;
		public bool Accelerate;
	}

	public class PlaceParticleOnSpline : MonoBehaviour
	{
		public int Interpolate_steps;
		public float Reduce_factor;
	}

	public class PlaceParticleOnGround : MonoBehaviour
	{
		public float Circle_radius;
		public float Dist_Above_Terrain;
		public float spread;
		public int loosen_circle;
		public bool is_target;
	}

	public class SKinnedGAmeobjEmit : MonoBehaviour
	{
		public bool extend_life;
		public float Return_speed;
	}

	public class ImageToParticles : MonoBehaviour
	{
		public float PARTICLE_SIZE;
		public float DEPTH_FACTOR;
		public float SCALE_FACTOR;
	}

	public class ImageToParticlesDYNAMIC : MonoBehaviour
	{
		public float PARTICLE_SIZE;
		public float DEPTH_FACTOR;
		public float SCALE_FACTOR;
		public bool Changing_texture;
	}

	public class AttractParticles : MonoBehaviour
	{
		public bool Turbulance;
		public float Turbulance_strength;
		public float Turbulance_frequency;
		public Vector3 Axis_affected;
		public bool splash_effect;
		public bool vortex_motion;
		public int Vortex_count;
		public float Vortex_life;
		public float Vortex_angularvelocity;
		public float Vortex_scale;
		public float Vortex_center_size;
		public Color Vortex_center_color;
		public bool Show_vortex;
		public bool Color_force;
		public Color Force_color;
		public bool use_exponent;
		public float affectDistance;
		public float dumpen;
		public bool smoothattraction;
		public bool repel;
		public bool make_moving_star;
		public float star_trail_dist;
		public int star_trails;
		public float trail_distance;
		public float speed_of_trail;
		public float distance_of_trail;
		public float trail_length_out;
		public float size_of_trail_out;
		public float distance_between_trail;
		public float vertical_trail_separation;
		public float smooth_trail;
		public bool Lerp_velocity;
		public int Time_to_update;
	}

	public class GameobjectProjection : MonoBehaviour
	{
		public float extend;
		public float Return_speed;
		public bool fix_initial;
		public bool letloose;
		public bool Gravity_Mode;
		public bool follow_particles;
		public bool Remove_colliders;
		public float Wind_speed;
	}

	public class PlaceParticleFREEFORM : MonoBehaviour
	{
		public float Delay;
	}

	public class ProceduralNoisePDM : MonoBehaviour
	{
	}
}
