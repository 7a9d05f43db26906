/*
 * Declares the calls that move video play records between the local store and the server.
 */
using System.ComponentModel.Composition;

namespace Elrivio.Service.API
{
    public interface IVideoPlayRecordApiService
    {
        bool SynSytudytime();
        bool SynNewsSytudytime();
        void GetNewestCourseStudyRecord();
        bool Delstudylog();
    }
}
