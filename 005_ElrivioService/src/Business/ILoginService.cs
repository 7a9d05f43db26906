/*
 * Declares login, with error text returned via ref, plus reading and saving a LoginAuto record.
 */
using Elrivio.Entity;
using System.ComponentModel.Composition;

namespace Elrivio.Service.Business
{
    public interface ILoginService
    {
        User Login(string userName, string pwd, ref string logError, string code = "", int loginnum = 1, string cookid = "");

        LoginAuto LoginAuto();
        void SaveOrUpdateLoginAuto(LoginAuto model);

    }
}
