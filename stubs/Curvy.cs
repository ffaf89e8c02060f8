// Stand-in for Curvy's FollowSpline: the scripts only switch it on and off; nothing moves.
namespace FluffyUnderware.Curvy
{
    public class FollowSpline : UnityEngine.MonoBehaviour { }
}
