/// <summary>
/// The first mode's ball kinds; all but Normal are skills an ad can give.
/// </summary>
public class Ball {

	public enum BallType {
		Normal,
		Missile,
		BottomWall,
		FloatBoard,
		SlowZone,
		Enlarge,
		Power,
	}
}
