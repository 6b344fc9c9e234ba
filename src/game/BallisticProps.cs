/*
 * Carries a shell's launch data: base stats copied from Stat.Get, then the speed, radius, fire
 * height, damage, target and arc chosen by the shooter.
 */
using d2;

namespace game
{
    public class BallisticProps : Props, System.IDisposable {
		public Damage _damageObj;
		
		public bool _immediate;
		
		/// <summary>
		/// Allocated once per instance; Init copies into it, so the caller's vector stays separate.
		/// </summary>
		public Vector _dest = new Vector();
		public BALLISTIC_ANGLE _angle = BALLISTIC_ANGLE.QUARTER;

		public BallisticProps() {
		}
		
		// Pool<BallisticProps>.Destroy: a pooled instance keeps no attacker's Damage.
		public void Dispose() {
			_damageObj = null;
		}
		
		public void Init(UID uid, Damage damageObj, int speed, int radius, int firePosHeight, 
							Vector dest, bool immediate, BALLISTIC_ANGLE angle = BALLISTIC_ANGLE.QUARTER) {
			Copy(Stat.Get(uid));
			
			_speed = speed;
			_radius = radius;
			_firePosHeight = firePosHeight;
			_damageObj = damageObj;
			
			_dest.Set(dest);
			_immediate = immediate;
			_angle = angle;
		}
    }
}
