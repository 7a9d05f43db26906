/*
 * Declares fetching a class detail for a user, saving a changed one, and deleting all of a user's
 * details.
 */
using Elrivio.Entity;
using System.ComponentModel.Composition;

namespace Elrivio.Service.Business
{
    public interface IClassDetailService
    {
        ClassDetailList GetDetail(User userInfo, string id, string myclassid, string teacherid);

        void UpdateCourseDetail(ClassDetailList model);
        void DeleteALL(string userId);
    }

}
