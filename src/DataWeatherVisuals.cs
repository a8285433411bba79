using UnityEngine;

[CreateAssetMenu(fileName = "New WeatherVisuals", menuName = "CalraBex/Weather Visuals")]
public class DataWeatherVisuals : ScriptableObject
{
  #pragma warning disable 0649
  [SerializeField]
  private AudioClip _ambientLoop;
  [SerializeField]
  private Sprite[] _dayTimeSkies = new Sprite[3];
  [SerializeField]
  private Texture2D[] _dayTimeLUTs = new Texture2D[3];
  #pragma warning restore 0649

  public Sprite GetSkyForDayTime(int dayTime)
  {
    if (_dayTimeSkies == null || dayTime < 0 || dayTime >= _dayTimeSkies.Length)
    {
      #if UNITY_EDITOR
      Debug.LogError($"Get sky {dayTime} was out of bounds!");
      #endif
      return null;
    }
    return _dayTimeSkies[dayTime];
  }

  public Texture2D GetLutForDayTime(int dayTime)
  {
    if (_dayTimeLUTs == null || dayTime < 0 || dayTime >= _dayTimeLUTs.Length)
    {
      #if UNITY_EDITOR
      Debug.LogError($"Get lut {dayTime} was out of bounds!");
      #endif
      return null;
    }
    return _dayTimeLUTs[dayTime];
  }

  public AudioClip _AmbientLoop => _ambientLoop;
}
