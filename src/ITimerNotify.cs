/// <summary>
/// Told by a TimerCtrl each interval, with the count of intervals since the timer started.
/// </summary>
public interface ITimerNotify {
	void OnTimer(int count);
}
