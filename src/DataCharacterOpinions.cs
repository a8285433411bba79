/*
 * Stores a character's opinion values toward other characters, each clamped to -100..100 when set
 * through Value.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DataCharacterOpinions : ScriptableObject{
	public List<DataCharacterOpinion> Opinions;

	/// <summary>
	/// Gives a new instance one entry per listed character, each starting at 0.
	/// </summary>
	public DataCharacterOpinions() : base() {
		this.Opinions = new List<DataCharacterOpinion>() {
			new DataCharacterOpinion("Angelico",0),
			new DataCharacterOpinion("Blodeuwedd",0),
			new DataCharacterOpinion("Cisse",0),
			new DataCharacterOpinion("Eirik",0),
			new DataCharacterOpinion("Eustache",0),
			new DataCharacterOpinion("Gudrun",0),
			new DataCharacterOpinion("Kari",0),
			new DataCharacterOpinion("Knut",0),
			new DataCharacterOpinion("Moira",0),
			new DataCharacterOpinion("Parvaneh",0),
			new DataCharacterOpinion("Shanaw",0),
			new DataCharacterOpinion("Solveig",0),
			new DataCharacterOpinion("Tomoe",0),
			new DataCharacterOpinion("Yaghoub",0)
		};
	}
}

[System.Serializable]
public class DataCharacterOpinion {
	public static float __DefaultValue { get { return 0; } }

	public const float __MIN_OPINION_VALUE = -100;
	public const float __MAX_OPINION_VALUE = 100;

    [SerializeField]
    protected string _targetCharacterName;
    public string _TargetCharacterName { get { return _targetCharacterName; } }

    [SerializeField]
    protected float _value;
    /// <summary>
    /// The setter clamps, so 130 is stored as 100 and -150 as -100.
    /// </summary>
    public float Value {
    	get { return _value; }
    	set { _value = Mathf.Clamp(value, __MIN_OPINION_VALUE, __MAX_OPINION_VALUE); }
    }

    /// <summary>
    /// Copy constructor; copying the field keeps the source value exactly.
    /// </summary>
    public DataCharacterOpinion(DataCharacterOpinion original){
    	this._value = original._value;
    	this._targetCharacterName = original._TargetCharacterName;
    }

    /// <summary>
    /// Writes _value directly, so a value passed here is not clamped; only the Value setter clamps.
    /// </summary>
    public DataCharacterOpinion(string name, float value){
        this._value = value;
        this._targetCharacterName = name;
    }
}
