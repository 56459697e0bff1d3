// Stand-in for the HOTween tweening library: only its namespace, which FanScript imports.
namespace Holoville.HOTween
{
	public static class HOTween
	{
	}
}
