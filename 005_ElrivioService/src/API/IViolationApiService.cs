/*
 * Declares fetching the blacklist and uploading a list of ViolationUser entries to the server.
 */
using Elrivio.Entity;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Elrivio.Service.API
{
    public interface IViolationApiService
    {
        void GetBlackList();

        void UploadViolationUser(List<ViolationUser> list);
    }
}
