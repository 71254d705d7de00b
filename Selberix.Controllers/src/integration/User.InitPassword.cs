/*
 * Admin-side user operations. The common edit, delete and list entry points delegate to
 * ControllerProperty under InitController. InitPasswordAction resets a password to a fresh random
 * twelve-digit value, and ActiveUserAction returns the Update plugin's status. RandomDigits draws
 * the digits from a cryptographic random generator.
 */
using System.Collections;
using System.Security.Cryptography;
using System.Text;
using Ralvinex.DALService;
using Ralvinex.DALService.Map;
using Ralvinex.Web.Aspect;
using Ralvinex.Core;

namespace Selberix.Controllers.integration
{
    public partial class User : Abstract.ControllerProperty
    {
        [InitController()]
        public virtual object CommonEditAction(IDictionary context)
        {
            return base.CommonEditAction(context);
        }

        [InitController()]
        public virtual object CommonDeleteAction(IDictionary context)
        {
            return base.CommonDeleteAction(context);
        }

        [InitController()]
        public virtual IDictionary CommonManageList(IDictionary context)
        {
            return base.CommonManageList(context);
        }

        [InitController()]
        [Ralvinex.View.Plugins.Data]
        public virtual object InitPasswordAction(IDictionary context)
        {
            // Only the hash goes into newPassword for the "NewPassword" update. The plain digits
            // are returned to the caller when a row changed, and 0 otherwise.
            string newPassword = RandomDigits(12);
            context["newPassword"] = StringFactory.TMd5(newPassword);
            Map map = Map.GetMap("Jobmate.Admin_User");
            if (map.Update("NewPassword", context) > 0)
            {
                return newPassword;
            }
            return 0;
        }

        [InitController()]
        [Ralvinex.View.Plugins.QueryData, Ralvinex.View.Plugins.Update]
        public virtual object ActiveUserAction(IDictionary context)
        {
            return context["my_state"];
        }

        /// <summary>
        /// Builds a string of exactly length decimal digits from RNGCryptoServiceProvider bytes,
        /// drawing one byte at a time; a length of 0 or less returns "" without drawing.
        /// </summary>
        private static string RandomDigits(int length)
        {
            var digits = new StringBuilder(length);
            var buffer = new byte[1];
            using (var rng = new RNGCryptoServiceProvider())
            {
                while (digits.Length < length)
                {
                    rng.GetBytes(buffer);
                    // Bytes 250–255 are discarded because 256 is not a multiple of 10, which
                    // leaves exactly 25 byte values per digit. For example, 137 appends '7', while
                    // 252 is skipped and another byte is drawn.
                    if (buffer[0] < 250)
                    {
                        digits.Append((char)('0' + buffer[0] % 10));
                    }
                }
            }
            return digits.ToString();
        }
    }
}
