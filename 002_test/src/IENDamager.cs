/// <summary>
/// Declares three parameterless callbacks with no result: prepare, reflect and notify steps.
/// </summary>
interface IENDamager{
  void enderPrepare();
  void enderReflect();
  void enderNotify();
}
