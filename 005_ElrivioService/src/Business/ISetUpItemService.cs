/*
 * Declares reading a user's SetUpItem and adding or updating it.
 */
using Elrivio.Entity;
using System.ComponentModel.Composition;

namespace Elrivio.Service.Business
{
    public interface ISetUpItemService
    {
        SetUpItem GetByUserId(string userId);

        void AddOrUpdate(SetUpItem model);
    }
}
