/*
 * Castle interceptor placed around every IDragonflyBridge call. It runs the real call and logs the
 * method name, arguments and return value as JSON at Debug level. On failure it logs the exception
 * at Error level and rethrows it.
 */
using Castle.DynamicProxy;
using Newtonsoft.Json;

namespace Com.Obberex.IoT.Dragonfly.Bridge
{
  internal class DragonflyBridgeInterceptor : IInterceptor
  {
    public void Intercept(IInvocation invocation)
    {
      var methodName = invocation.Method.Name;
      try
      {
        invocation.Proceed();
        // Serialization sits inside the try, so an exception thrown while serializing is also
        // logged as a failed call and rethrown after the target method has completed.
        this.Debug($"DragonFlyBridge:{methodName}, params={JsonConvert.SerializeObject(invocation.Arguments)}" +
                                  $", returns={JsonConvert.SerializeObject(invocation.ReturnValue)}");
      }
      catch (System.Exception ex)
      {
        this.Error($"DragonFlyBridge: Call Method {methodName} Failed, error={ex}");
        // A bare throw keeps the original stack trace.
        throw;
      }
    }
  }
}
