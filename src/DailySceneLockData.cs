/*
 * Keeps a timed lock whose unlock time and "popup shown" flag persist in GameMainController.Record
 * under fixed keys. The lazily created singleton loads both in Init. SaveTime restarts a one-hour
 * countdown and clears the flag, SetPopShowed sets it, and IsReady and GetPopEnable compare the
 * unlock time with the current clock.
 */
using UnityEngine;
using System;

public class DailySceneLockData
{
	const float CountDownTime = 1f;
	static DailySceneLockData _this;

    DateTime m_UnlockTime;
	bool m_PopShowed;

    DailySceneLockData() {
        Init();
    }

    public static DailySceneLockData Instance  {
        get {
			if( _this == null )
				_this = new DailySceneLockData();
            
            return _this;
        }
    }

    void Init() {
        string time = GameMainController.Record.GetString("Personal_LockTime");
		m_PopShowed = GameMainController.Record.GetBool("Personal_LockTime_Showed");
		
        if( string.IsNullOrEmpty( time ) )
        {
            // With no stored time, the unlock time starts an hour in the past, so IsReady is true
            // at once.
            string d = DateTime.Now.AddHours( -1 ).ToString( "G" );
            GameMainController.Record.SetData( "Personal_LockTime", d );
			GameMainController.Record.SetData( "Personal_LockTime_Showed", false );
            time = d;
			m_PopShowed = false;
        }

        m_UnlockTime = DateTime.Parse( time );
    }
    public DateTime GetTime()
    {
        return m_UnlockTime;
    }
    public void SaveTime()
    {
		// CountDownTime counts hours: saving at 10:00 gives an unlock time of 11:00.
		m_UnlockTime = DateTime.Now.AddHours( CountDownTime );
		
		string tString = m_UnlockTime.ToString( "G" );
        GameMainController.Record.SetData( "Personal_LockTime", tString );

		m_PopShowed = false;
		GameMainController.Record.SetData( "Personal_LockTime_Showed", m_PopShowed );
    }

	public void SetPopShowed()
	{
		m_PopShowed = true;
		GameMainController.Record.SetData( "Personal_LockTime_Showed", m_PopShowed );
	}

	public bool GetPopEnable()
    {
		// The popup is allowed once per countdown, after the lock expires and before SetPopShowed.
		if( m_PopShowed )
			return false;

		if( IsReady() )
			return true;
		
        return false;
    }

    public bool IsReady()
    {
		double sec = (m_UnlockTime - DateTime.Now).TotalSeconds;
        // A remainder of exactly zero seconds already counts as ready.
        if ( sec > 0 )
		{
            return false;
		}
		
        return true;
    }

    public TimeSpan GetTimeSpan()
    {
        // Turns negative once the unlock time has passed.
        return m_UnlockTime - DateTime.Now;
    }
}
