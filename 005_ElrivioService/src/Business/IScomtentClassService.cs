/*
 * Declares reading class contents, either as a list fetched with the User or as one entry by user
 * and class id. It also declares deleting a user's entries.
 */
using Elrivio.Entity;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Elrivio.Service.Business
{
    public interface IScomtentClassService
    {
        List<ScomtentClassInfo> GetClasScomtent(User userInfo, string classid);
        ScomtentClassInfo GetClasScomtent(string userId, string myClassid);
        void DeleteALL(string userId);
    }

}
