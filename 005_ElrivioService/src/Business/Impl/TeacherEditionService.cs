/*
 * Builds a TeacherEdition, made of year entries with their teacher versions plus the matching
 * teacher records, from local tables. It asks the course API only when nothing is stored locally
 * and the network is up. The local build follows a chain: the TeacherVersionMyClassInfo row gives
 * a comma-separated list of class ids; those ids select the Years and TeacherVersion rows; the
 * distinct teacher ids among the versions select the TeacherInfo rows.
 */
using Elrivio.Comm;
using Elrivio.Entity;
using Elrivio.Service.API;
using Elrivio.SQLite;
using log4net;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace Elrivio.Service.Business.Impl
{
    [Export(typeof(ITeacherEditionService))]
    public class TeacherEditionService : IDependency, ITeacherEditionService
    {
        ILog logger = LogManager.GetLogger(typeof(ClassListService));

        [Import]
        public ICourseApiService CourseApiService { get; set; }


        public TeacherEdition GetTeacherEdition(User userInfo, string classid)
        {
            try
            {
                // Local rows are looked up by class id only; userInfo is used just for the API
                // call.
                TeacherEdition teacherEdition = LoadHostTeacherEdition(classid);
                if (teacherEdition == null)
                {
                    if (!CommFunction.IsNetworkAvailable(""))
                    {
                        return null;
                    }
                    teacherEdition = CourseApiService.GetTeacherEdition(userInfo, classid);
                }
                return teacherEdition;
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                return null;
            }
        }


        private TeacherEdition LoadHostTeacherEdition(string classid)
        {
            try
            {
                DapperContext ctx = DapperContext.GetInstance();
                string sql = "select * from TeacherVersionMyClassInfo where  MyClassId='" + SqlValue.Escape(classid) + "'";
                var mClass = ctx.GetFirst<TeacherVersionMyClassInfo>(sql);
                if (mClass != null)
                {
                    TeacherEdition model = new TeacherEdition();
                    // MyClassIds is split on commas, so "a,b" becomes the filter in ('a','b'). A
                    // null value throws, is logged, and makes GetTeacherEdition fall back to the
                    // API.
                    var myclassList = mClass.MyClassIds.Split(',').ToList();
                    sql = "select * from Years where  MyClassId in ('" + string.Join("','", myclassList.Select(x => SqlValue.Escape(x))) + "')";
                    List<Years> years = ctx.GetList<Years>(sql);
                    sql = "select * from TeacherVersion where  MyClassId in ('" + string.Join("','", myclassList.Select(x => SqlValue.Escape(x))) + "')";
                    List<TeacherVersion> teacherVersion = ctx.GetList<TeacherVersion>(sql);
                    years.ForEach(x =>
                    {
                        // Each year gets the TeacherVersion rows that share its MyClassId.
                        x.Teacher = teacherVersion.Where(k => k.MyClassId == x.MyClassId).ToList();
                    });

                    // Duplicate teacher ids are removed before building the TeacherInfo filter, so
                    // each teacher is queried once.
                    var tlist = teacherVersion.Select(x => x.TeacherId).Distinct().ToList();
                    sql = "select * from TeacherInfo where  TeacherId in ('" + string.Join("','", tlist.Select(x => SqlValue.Escape(x))) + "')";
                    List<TeacherInfo> teacher = ctx.GetList<TeacherInfo>(sql);
                    model.Teacher = teacher;
                    // Years are ordered by Yearth, highest first.
                    model.Years = years.OrderByDescending(x => x.Yearth).ToList();
                    return model;
                }
                return null;
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// 删除所有本地数据
        /// </summary>
        public void DeleteALL()
        {
            try
            {
                DapperContext ctx = DapperContext.GetInstance();
                // Empties the four tables that LoadHostTeacherEdition reads, for all users, since
                // none of the deletes filters by user.
                var sql = "delete  from Years";
                ctx.ExecuteNonQuery(sql);
                sql = "delete  from TeacherInfo";
                ctx.ExecuteNonQuery(sql);
                sql = "delete  from TeacherVersion";
                ctx.ExecuteNonQuery(sql);
                sql = "delete  from TeacherVersionMyClassInfo";
                ctx.ExecuteNonQuery(sql);

            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }
    }
}
