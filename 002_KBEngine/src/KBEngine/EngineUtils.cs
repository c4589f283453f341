namespace KBEngine
{
    // The screens' entry to the KBEngine app: results come back through EngineEvents and, on a
    // successful login, the out event OnLoginSuccessfully.
    public static class EngineUtils
    {
        public static void Login(string username, string password, byte[] datas)
        {
            KBEngineApp.app.login(username, password, datas);
        }

        public static void CreateAccount(string username, string password, byte[] datas)
        {
            KBEngineApp.app.createAccount(username, password, datas);
        }
    }
}
