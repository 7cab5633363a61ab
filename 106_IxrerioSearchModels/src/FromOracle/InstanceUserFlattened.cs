/*
 * Flat user-and-instance row that Unflatten reshapes into an InstanceUser with a nested
 * InstanceMetadata. It splits the full name into first and last names, and maps the email to
 * Username and the last login time to Updated.
 */
using System;
using Ixrerio.Models.Instances;
using Ixrerio.Models.Users;

namespace Ixrerio.Search.Models.FromOracle
{
    public class InstanceUserFlattened : IFlattened<InstanceUser>
    {
        public long Xid { get; set; }
        public string Email { get; set; }
        public string FullName { get; set; }
        public string PhoneNumber { get; set; }

        public int InstanceId { get; set; }
        public string InstanceName { get; set; }

        public string Code { get; set; }
        public string AlternateLogin { get; set; }

        public char HasDesktop { get; set; }
        public char HasMobile { get; set; }
        public char HasOnline { get; set; }
        public char IsAdmin { get; set; }
        public DateTime LastLogin { get; set; }

        public InstanceUser Unflatten()
        {
            // A null separator array splits on whitespace, and empty entries are dropped, so runs
            // of spaces make no blank names; a null FullName becomes an empty string and gives an
            // empty array instead of throwing.
            string[] names = (FullName ?? "").Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            // Only the first two words are used: "A B C" gives FirstName "A" and LastName "B" and
            // drops "C"; one word leaves LastName null, and no words leave both null.
            return new InstanceUser
                   {
                       Xid = Xid,
                       Username = Email,
                       FirstName = names.Length > 0 ? names[0] : null,
                       LastName = names.Length > 1 ? names[1] : null,
                       PhoneNumber = PhoneNumber,
                       Instance = new InstanceMetadata
                                  {
                                      Id = InstanceId,
                                      Name = InstanceName
                                  },
                       Code = Code,
                       AlternateLogin = AlternateLogin,
                       Updated = LastLogin
                   };
        }
    }
}
