/*
 * Gives the wheel's angle in degrees at any elapsed time for a spin that speeds up, holds
 * MAX_SPEED, then brakes to rest on the award. The constructor sets the total turns, Init derives
 * the phase times from those turns, and GetAngleAtTime and IsTurnOver read the phase times.
 */
using System;

public class BigWheelAngle
{
    // 初始值
    private float mMaxTurn;
    private int mMaxSize;
    private float mInitAngle;
    private bool mIsClockwise;

    // 计算变量
    private float[] DistSplit = new float[] { 1f / 6, 5f / 6 };
    private float[] TimeSplit = new float[3];  // 时间切分点
    private readonly float MAX_SPEED = 1500;
    private float mAcceleration;
    
    // 接口
    public BigWheelAngle(int turnCnt, int awardCnt, int awardIndex, float initAngle, bool isClockwise)
    {
        // Fraction of a turn still to go. Example: 8 awards, index 2, start 90, clockwise: 2/8 +
        // 90/360 = 0.5.
        float awardPos = 1f * awardIndex / awardCnt - (isClockwise ? -1 : 1) * initAngle / 360;   // 中奖位置
        if (awardPos < 0) awardPos += 1;
        mMaxTurn = turnCnt + awardPos;
        mMaxSize = awardCnt;
        mInitAngle = initAngle;
        mIsClockwise = isClockwise;
        Init();
    }

	/// <summary>
	/// 按总行程进度计算旋转角度
	/// </summary>
	/// <param name="progress">Progress.</param>
	private float GetAngleByCirclePercent(float progress)
	{
        return 360 * progress * mMaxTurn;
	}

    // t in seconds
    public float GetAngleAtTime(float t)
    {
        // 当前角度
        float curAngle = 0;
        if (t <= TimeSplit[0])  // 启动
        {
            curAngle = 0.5f * mAcceleration * t * t;
        }
        else if (t <= TimeSplit[1])  // 匀速
        {
            curAngle = GetAngleByCirclePercent(DistSplit[0]) + MAX_SPEED * (t - TimeSplit[0]);
        }
        else if (t <= TimeSplit[2])  // 减速
        {
            float decT = t - TimeSplit[1];
            curAngle = GetAngleByCirclePercent(DistSplit[1]) +  (MAX_SPEED * decT - 0.5f * mAcceleration * decT * decT);
        }
        else if (t > TimeSplit[2])  // 减速结束
        {
            curAngle = GetAngleByCirclePercent(1);
        }
        return mIsClockwise ? mInitAngle - curAngle : mInitAngle + curAngle;
    }

    private void Init()
    {
        // Accelerating from rest to speed v covers v·t/2, so t = 2d/v. With 5.5 turns, one sixth
        // is 330 degrees, giving 0.44 s.
        TimeSplit[0] = 2 * GetAngleByCirclePercent(DistSplit[0]) / MAX_SPEED;
        mAcceleration = MAX_SPEED / TimeSplit[0];
        TimeSplit[1] = TimeSplit[0] + GetAngleByCirclePercent(DistSplit[1] - DistSplit[0]) / MAX_SPEED;
        // Braking mirrors the start, so it lasts as long. In the example the middle 1320 degrees
        // take 0.88 s, and the spin ends at 1.32 + 0.44 = 1.76 s.
        TimeSplit[2] = TimeSplit[1] + TimeSplit[0];
    }

    public bool IsTurnOver(float t)
    {
        return t > TimeSplit[2];
    }
}
