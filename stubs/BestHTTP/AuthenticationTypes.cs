// Stand-in for BestHTTP (BestHTTP.Authentication.AuthenticationTypes): the kinds of HTTP credentials.
namespace BestHTTP.Authentication
{
	public enum AuthenticationTypes
	{
		Unknown
	}
}
