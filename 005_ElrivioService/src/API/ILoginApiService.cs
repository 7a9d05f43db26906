/*
 * Declares the single login call, which returns a User and passes error text back through
 * loginError.
 */
using Elrivio.Entity;
using System.ComponentModel.Composition;

namespace Elrivio.Service.API
{
   public interface ILoginApiService
   {
          User Login(string userName, string pwd, ref string loginError, string code = "", int loginnum = 1, string cookie = "");
   }
}
