/// <summary>
/// Implementers report an ECvec position and a float radius on request.
/// </summary>
interface IWGHanged{
  ECvec HangPosition();
  float wghRadius();
}
