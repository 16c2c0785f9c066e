/// <summary>
/// Base for store back ends: subclasses implement Init and Purchase and report results only through
/// the protected OnHandle methods. Each of those raises its event when at least one handler is
/// attached and does nothing otherwise. Every result except init success carries a string and an
/// object.
/// </summary>
public abstract class IAPPlatformBase
{
    public event System.Action HandleInitSuc;
    public event System.Action<string, object> HandleInitFail;
    public event System.Action<string, object> HandlePurchaseSuc;
    public event System.Action<string, object> HandlePurchaseFail;


    protected void OnHandleInitSuc()
    {
        if (HandleInitSuc != null)
        {
            HandleInitSuc();
        }
    }

    protected void OnHandleInitFail(string str, object obj)
    {
        if (HandleInitFail != null)
        {
            HandleInitFail(str,obj);
        }
    }

    protected void OnHandlePurchaseSuc(string str, object obj)
    {
        if (HandlePurchaseSuc != null)
        {
            HandlePurchaseSuc(str,obj);
        }
    }

    protected void OnHandlePurchaseFail(string str, object obj)
    {
        if (HandlePurchaseFail != null)
        {
            HandlePurchaseFail(str,obj);
        }
    }
    public abstract void Init();
    public abstract void Purchase(string id,object product);
}
