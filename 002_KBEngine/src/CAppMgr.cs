/*
 * Keeps one persistent manager that watches the game server connection and the NIM login state,
 * and reports both through static events. StartCheckNetwork records the current reachability type
 * and schedules CheckNetwork once per second. Once every five ticks, CheckNetwork clears
 * bNetworkOk and fires "Hello" into KBEngine; the "OnHello" out event sets bNetworkOk again. A
 * missed reply or a change of reachability type goes to ReLoginServer. ReLoginServer reports the
 * failure once and, if the device is online, tears the session down through LoginOutServer.
 */
using KBEngine;
using NIM;
using NIMSDK;
using UnityEngine;
using UnityEngine.SceneManagement;
using Event = KBEngine.Event;

public class CAppMgr : MonoBehaviour
{
    public delegate void OnNetworkChangedHandler(bool bOk);
    public static event OnNetworkChangedHandler OnNetworkChanged;

    public delegate void OnNIMLinkChangedHandler(bool bLinked);
    public static event OnNIMLinkChangedHandler OnNIMLinkChanged;

    private const float CHECK_FREQUENCY = 1f;
    private const byte HELLO_TIMES = 5;
    private const byte TIMEOUT_TIMES = 2;

    private NetworkReachability oNetworkType;

    private bool bCheckNetwork;
    private bool bNetworkOk = true;
    private bool bImmunitySwitchOff = true; // 免疫开关

    private bool bExeNetErrorEvent = true;

    private byte iCounter = 1;

    private void Awake()
    {
        // Kept across scene loads; the NIM subscriptions made here are removed only in OnDestroy.
        DontDestroyOnLoad(gameObject);

        NIMSDK.NIMEvents.OnNIMLoginSuccess += this.OnNIMLoginSuccess;
        NIMSDK.NIMEvents.OnNIMLoginOutSuccess += this.OnNIMLoginOutSuccess;
    }

    private void OnDestroy()
    {
        NIMSDK.NIMEvents.OnNIMLoginSuccess -= this.OnNIMLoginSuccess;
        NIMSDK.NIMEvents.OnNIMLoginOutSuccess -= this.OnNIMLoginOutSuccess;
    }

    private void OnApplicationPause(bool pause)
    {
        // On resume, with checks running and the device online, the link is marked good and the
        // counter is set to 4. The next tick then sends a fresh Hello instead of timing out on a
        // reply missed while paused.
        if (!bImmunitySwitchOff && !pause && this.IsDeviceNetworking())
        {
            bNetworkOk = true;
            iCounter = 4;
        }
    }

    public void OnHello()
    {
        bNetworkOk = true;
    }

    private void OnNIMLoginSuccess()
    {
        this.NIMLinkChangedCB(true);
    }

    private void OnNIMLoginOutSuccess()
    {
        this.NIMLinkChangedCB(false);
    }

    public void StartCheckNetwork(float fDelay = CHECK_FREQUENCY)
    {
        // This guard stops repeated calls from registering OnHello twice or stacking a second
        // repeating invoke.
        if (!bCheckNetwork)
        {
            bImmunitySwitchOff = false;
            Event.registerOut("OnHello", this, "OnHello");

            oNetworkType = Application.internetReachability;

            bCheckNetwork = true;

            // When starting offline, the failure is reported here and bExeNetErrorEvent is
            // cleared, so ReLoginServer does not report it again. When starting online, the flag
            // is armed so the first failure is reported.
            if (!this.IsDeviceNetworking())
            {
                bNetworkOk = false;
                bExeNetErrorEvent = false;

                this.NetworkChangedCB(false);
            }
            else
            {
                bNetworkOk = true;
                bExeNetErrorEvent = true;

                this.NetworkChangedCB(true);
            }

            InvokeRepeating("CheckNetwork", fDelay, CHECK_FREQUENCY);
        }
    }

    public void StopCheckNetwork()
    {
        if (bCheckNetwork)
        {
            // CancelInvoke with no argument cancels every pending Invoke on this component, not
            // only CheckNetwork.
            CancelInvoke();

            bImmunitySwitchOff = true;
            Event.deregisterOut(this);

            bCheckNetwork = false;

            iCounter = 1;
        }
    }

    public void LoginInNIM(string NIMAccount, string NIMPassword)
    {
        NIM.NIMLoginState loginState = NIM.ClientAPI.GetLoginState(null);
        if (loginState == NIM.NIMLoginState.kNIMLoginStateLogin) this.NIMLinkChangedCB(true);
        else CNIM.DoLogin(NIMAccount, NIMPassword);
    }

    public void LoginOutServer()
    {
        if (GlobalData.bHasCreatedClientApp)
        {
            this.StopCheckNetwork();

            KBEngineApp.app.networkInterface().close();
            GameObject.Destroy(GameObject.Find("ClientApp(Clone)"));
            GlobalData.bHasCreatedClientApp = false;

            CNIM.DoLoginOut();
        }
    }

    public bool IsDeviceNetworking()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable) return false;
        return true;
    }

    private void CheckNetwork()
    {
        // Any change of reachability type since StartCheckNetwork counts as a failure, such as a
        // switch between carrier data and a local network.
        if (oNetworkType != Application.internetReachability)
        {
            bNetworkOk = false;

            this.ReLoginServer();

            return;
        }

        // The counter runs 1 to 5 and then wraps. At 4 the flag is cleared and Hello is sent, so
        // the reply has until tick 1 of the next cycle (two ticks) to set it again. Otherwise
        // ReLoginServer runs. It also runs on any of ticks 1 to 4 while the flag is still false.
        if (iCounter <= HELLO_TIMES - 1)
        {
            if (!bNetworkOk) this.ReLoginServer();
            else if (iCounter == HELLO_TIMES - 1)
            {
                bNetworkOk = false;
                KBEngine.Event.fireIn("Hello");
            }

            iCounter++;
        }
        else if (iCounter < HELLO_TIMES) iCounter++;
        else iCounter = 1;
    }

    private void ReLoginServer()
    {
        // bExeNetErrorEvent limits the failure event to one firing until StartCheckNetwork arms it
        // again.
        if (bExeNetErrorEvent)
        {
            bExeNetErrorEvent = false;
            this.NetworkChangedCB(false);
        }

        // When offline, the session is left in place and the checks keep running. When online,
        // LoginOutServer also stops the checks.
        if (this.IsDeviceNetworking()) this.LoginOutServer();
    }

    private void NetworkChangedCB(bool bOk)
    {
        if (OnNetworkChanged != null) OnNetworkChanged(bOk);
    }

    private void NIMLinkChangedCB(bool bLinked)
    {
        if (OnNIMLinkChanged != null) OnNIMLinkChanged(bLinked);
    }
}
