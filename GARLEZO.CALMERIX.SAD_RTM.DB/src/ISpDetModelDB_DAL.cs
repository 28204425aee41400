/*
 * Declares data access for detection records: preparing storage, inserting one or many, deleting
 * by product id, counting in a time window and listing rows.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace GARLEZO.CALMERIX.SAD_RTM.DB
{
    public interface ISpDetModelDB_DAL
    {
        void CheckDBExist();
        bool Add(SpDetection_Model_DB model);
        bool AddRange(List<SpDetection_Model_DB> modelList);
        bool Delete(string productId);
        int GetModelProductionCount(string productId, DateTime startTime, DateTime endTime);
        DataSet GetList(string strWhere);
        DataSet GetList(int limitCount);
    }
}
