/*
 * Wraps a list of ScomtentClassInfo records under one property.
 */
using System.Collections.Generic;

namespace Elrivio.Entity
{
 public class Classcomtent
    {

     /// <summary>
     /// 我的班级列表
     /// </summary>
     public List<ScomtentClassInfo> myClass { get; set; }
    }
}
