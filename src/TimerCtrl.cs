/*
 * Calls control.OnTimer every interval seconds with a running count that restarts at 1 after each
 * StartTimer, so Init must run first. The coroutine is started and stopped by name, which is how
 * StopTimer finds it.
 */
using UnityEngine;

public class TimerCtrl : MonoBehaviour
{
  private ITimerNotify control;
  private float interval;
  private int count;

  public void Init(ITimerNotify control, float interval)
  {
    this.control = control;
    this.interval = interval;
  }
  
  public void StartTimer()
  {
    StartCoroutine("Timer");
  }
  
  public void StopTimer()
  {
    StopCoroutine("Timer");
  }
  
  private System.Collections.IEnumerator Timer()
  {
    count = 0;
    while (true)
    {
      yield return new WaitForSeconds(interval);
      count++;
      control.OnTimer(count);
    }
  }
}
