// STAND-IN for the account and trust parts of the SolleRa C++/CLI bridge
// (MiAccountBusinessCLRWrapper, MiTrustBusinessCLRWrapper and their UI callback interfaces): the
// native side signs the user in to the cloud account and authenticates other devices. Here
// nobody is ever signed in: a status query or a logout is answered "signed out", a login attempt
// "failed"; no device asks for authentication.
namespace SolleRa
{
    public enum LoginWayWrapper
    {
        kPhoneNum,
        LoginWayWeChat
    }

    public enum MiTrustDialogTypeWrapper
    {
        Wrapper_Type_Unknow,
        Wrapper_Type_Opendialog,
        Wrapper_Type_Account_Inaccessible,
        Wrapper_Type_LocalAIsearch,
        Wrapper_Type_Close_AccesswaitAuth,
        Wrapper_Type_Close_WaitAccesssAuth,
        Wrapper_Type_Close_WaitGuestCheck,
        Wrapper_Type_Close_WaitGuestPin,
        Wrapper_Type_Close_WaitHostCheck,
        Wrapper_Type_Close_authfailed,
        Wrapper_Type_Close_finish,
        Wrapper_Type_Close_insufficient,
        Wrapper_Type_Close_timeout
    }

    public interface MiAccountUICLRWrapper
    {
        void OnLoginFailed();
        void OnLoginSuccess(string miaccount_id, string name, string avatar_path);
        void OnLogout();
        void OnMiAccountToBeConfirmed(string miaccount_id, string name, string avatar_path);
        void OnShowDisconnectWarning();
        void OnLoginExpose();
    }

    public interface MiTrustUICLRWrapper
    {
        void OnShowPermissionAuthenticationToast(string devicename, MiTrustDialogTypeWrapper type);
        void OnClosePermissionAuthenticationToast(MiTrustDialogTypeWrapper type);
    }

    public class MiAccountBusinessCLRWrapper
    {
        private static readonly MiAccountBusinessCLRWrapper _instance = new();
        private MiAccountUICLRWrapper _ui;

        public static MiAccountBusinessCLRWrapper GetInstance() => _instance;

        public void SetMiAccountUICLRWrapperPtr(MiAccountUICLRWrapper ui) => _ui = ui;

        public void HandleGetLoginStatus() => _ui?.OnLogout();

        public void HandleLogin(LoginWayWrapper way) => _ui?.OnLoginFailed();

        public void HandleLogout() => _ui?.OnLogout();
    }

    public class MiTrustBusinessCLRWrapper
    {
        private static readonly MiTrustBusinessCLRWrapper _instance = new();

        public static MiTrustBusinessCLRWrapper GetInstance() => _instance;

        public void SetMiTrustUICLRWrapperPtr(MiTrustUICLRWrapper ui)
        {
        }

        public void HandleStartAccessAuthentication()
        {
        }

        public void HandleCancelAuthentication()
        {
        }
    }
}
