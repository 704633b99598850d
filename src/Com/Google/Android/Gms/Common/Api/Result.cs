/*
 * Contract for any result able to report its Status.
 */
namespace Com.Google.Android.Gms.Common.Api
{
  public interface Result
  {
    Status getStatus();
  }
}
