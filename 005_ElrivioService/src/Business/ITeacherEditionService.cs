/*
 * Declares getting a teacher edition for a class and deleting every stored one.
 */
using Elrivio.Entity;
using System.ComponentModel.Composition;

namespace Elrivio.Service.Business
{
    public interface ITeacherEditionService
    {
        TeacherEdition GetTeacherEdition(User userInfo, string classid);

        void DeleteALL();
    }

}
