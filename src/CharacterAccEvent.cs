/*
 * Carries an acceleration on/off flag, optionally with the character, a duration, a camera
 * recorder and a speed-up flag.
 */
using Hello.Framework;

public class CharacterAccEvent : GameEvent
{
    public const string Name = "CHARACTER_ACC_EVT";

    public bool isAcc;

	public CharacterControl characterCtrl;

    public float accTime;

    public CameraParameterRecorder recorder;

    public bool speedUp;

	public CharacterAccEvent(bool isAcc, CharacterControl characterCtrl, float accTime, CameraParameterRecorder recorder, bool speedUp) : base("CHARACTER_ACC_EVT")
	{
		this.isAcc = isAcc;
		this.characterCtrl = characterCtrl;
		this.accTime = accTime;
		this.recorder = recorder;
		this.speedUp = speedUp;
	}

	/// <summary>
	/// Short form carrying only the flag: characterCtrl and recorder are null, accTime is zero and
	/// speedUp is false, so handlers must not depend on them.
	/// </summary>
	public CharacterAccEvent(bool isAcc) : base("CHARACTER_ACC_EVT")
	{
		this.isAcc = isAcc;
		this.characterCtrl = null;
	}
}
