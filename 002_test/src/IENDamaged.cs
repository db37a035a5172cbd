/// <summary>
/// Declares three callbacks: two parameterless steps and a boolean check taking an ENDamager.
/// </summary>
interface IENDamaged{
  void endedPrepare();
  void endedReflect();
  bool endedAccept(ENDamager dER);
}
