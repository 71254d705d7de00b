// Stand-in for the outside payment service whose recharge notices reach User.OutRechargeAction (the service is not
// rebuilt here). OutRechargePlugin asks it whether a notice is paid, and it answers unpaid. A notice counts as paid
// only when a test has written the file <App_Data>/payment/<notice>.paid, whose "name=value" lines are the paid
// notice's values (identity: the user to credit, Money, userid: the account the notice comes from).
using System;
using System.Collections;
using System.IO;

namespace Payment
{
    public static class PaymentService
    {
        /// <summary>
        /// The values of a paid notice, or null while it is unpaid.
        /// </summary>
        public static IDictionary PaidNotice(string notice)
        {
            string folder = AppDomain.CurrentDomain.GetData("DataDirectory") as string;
            if (string.IsNullOrEmpty(notice) || folder == null || Path.GetFileName(notice) != notice)
                return null;
            string file = Path.Combine(folder, "payment", notice + ".paid");
            if (!File.Exists(file))
                return null;
            IDictionary values = new Hashtable();
            foreach (string line in File.ReadAllLines(file))
            {
                int index = line.IndexOf('=');
                if (index > 0)
                    values[line.Substring(0, index)] = line.Substring(index + 1);
            }
            return values;
        }
    }
}
