/// <summary>
/// Members take implicit values from zero, so reordering renumbers them.
/// </summary>
public enum OrbitonEvents
  {
  PHYSICSSTART,
  PHYSICSSTOP,
  CAPTURECOIN,
  LANDED,
  RESETLEVELPOSITION,
  UPDATECAMERAPOSITION,
  PORTALJUMP,
  SCREENWRAP,
  LEVELCOMPLETE,
  LEVELFAILED,
  JUMPSLEFT,
  TIMELEFT
  }
