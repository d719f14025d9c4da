/*
 * UIGameEvent counts up from 1000 to End = 1009, the wave ids take 1010 and 1011, and SetPhoto
 * takes 1012, so no ids collide.
 */
namespace Zalvora.Event
{
	public enum UIWaveEvent
	{
		Close = 1010,
		End = 1011
	}
	public enum UIGameEvent
	{
		UserStartAnswer = 1000,
		ClickAnswer,
		PaiStartAnswer,
		StartNextRound,
		PlayQuestionOver,
		PlayPaiAnimation,
		PaiRob,
		UserRob,
		PaiMoveToChoose,
		End = 1009
	}
	public enum UIPersonEvent
	{
		SetPhoto = 1012
	}
}
