// Stand-in for TapTap's sign-in service, which is not rebuilt here: the calls that HttpManager makes.
// Signing in always succeeds, for one stand-in account; the sign-in is kept in memory only.
using System.Threading.Tasks;

namespace TapTap
{
    public static class TapTapAccount
    {
        static string current;

        public static Task<string> SignIn()
        {
            current = "TapTap player";
            return Task.FromResult(current);
        }

        // 未登录时为 null
        public static Task<string> Current() => Task.FromResult(current);

        public static Task SignOut()
        {
            current = null;
            return Task.CompletedTask;
        }
    }
}
