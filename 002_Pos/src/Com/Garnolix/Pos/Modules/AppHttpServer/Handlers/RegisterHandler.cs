/*
 * Copies the store and user identifiers sent to "/register" into the shared AppStorage and answers
 * with an empty object.
 */
using System.Collections.Specialized;
using Newtonsoft.Json;
using Com.Garnolix.Pos.Storage;

namespace Com.Garnolix.Pos.Modules.AppHttpServer.Handlers
{
    public class RegisterHandler : AbsAshxRequestHandler
    {
        public override string Path => "/register";

        public override bool HandleRequest(string path, NameValueCollection paramCol,
            out object resultObj)
        {
            var gsStoreId = paramCol["gsStoreId"];
            // Only a missing parameter leaves the stored value as it was; an empty string still
            // overwrites it.
            if (gsStoreId != null)
            {
                AppStorage.Instance.GsStoreId = gsStoreId;
            }

            var gsUid = paramCol["gsUid"];
            if (gsUid != null)
            {
                AppStorage.Instance.GsUid = gsUid;
            }
            
            resultObj = new object();
            return true;
        }
    }
}
