/// <summary>
/// Members take implicit values from zero, so reordering renumbers them. The names that the later
/// scripts use follow as aliases.
/// </summary>
public enum EventTypes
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
  TIMELEFT,
  START = PHYSICSSTART,
  COIN = CAPTURECOIN,
  JUMP = LANDED,
  RESET = RESETLEVELPOSITION,
  ZOOM = PORTALJUMP
  }
