// Stand-in for LeanTween: LTSeq, a sequence of tweens; each appended tween starts when the ones before it have ended.
public class LTSeq
{
	float m_TotalTime;

	public LTSeq append(LTDescr tween)
	{
		tween.setDelay(m_TotalTime);
		m_TotalTime += tween.time;
		return this;
	}
}
