/*
 * Declares reading the blacklist and saving or listing ViolationUser entries; the listing is
 * filtered by isDataState, which defaults to 0.
 */
using Elrivio.Entity;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Elrivio.Service.Business
{
    public interface IViolationService
    {
        List<BlackList> GetBlackList();
        void SaveViolationUser(List<ViolationUser> list);
        List<ViolationUser> GetViolationUser(int isDataState = 0);
    }
}
