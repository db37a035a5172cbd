/// <summary>
/// Declares a single parameterless VSync callback with no return value.
/// </summary>
interface IVSync{
  void VSync();
}
