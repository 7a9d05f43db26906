/*
 * Declares loading a user's course list, with error text returned via ref. It also covers looking
 * a class up by MyClassId with or without a user id, updating XieYi state, and deleting all
 * entries for a user.
 */
using Elrivio.Entity;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Elrivio.Service.Business
{
    public interface IClassListService
    {
         List<ClassList> GetUsercourse(User userInfo, ref string error);
        void UpdateXieYiState(ClassInfo model);
        ClassInfo GetByMyClassId(string myclassId);
        ClassInfo GetByMyClassId(string myclassId, string userId);
        void DeleteALL(string userId);
    }
}
