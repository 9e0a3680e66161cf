/*
 * Manages tsbApply records by sitting between callers that work with tsbApplyDTO objects and a
 * repository that works with tsbApply entities, using AutoMapper's static Mapper to convert in
 * both directions. Inserts, updates and deletes each run inside their own TransactionScope, and
 * saves call CheckDataBeforeSave first, so a validation exception aborts the enclosing
 * transaction. Searching turns a dictionary of field/value pairs into AND-prefixed SQL fragments
 * with GetSearchFilterSQL, passes them to the repository, removes duplicate rows by grouping on
 * every returned column, then pages the result in memory. All data access goes through the single
 * injected repository.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Transactions;
using approved.Domain;
using approved.Domain.DTOs;
using approved.Interface.Repository;
using approved.Interface.Service;
using Core.Interface;
using AutoMapper;

namespace approved.Service
{
    /// <summary>
    /// Implements two service interfaces with the same members, so one instance can be handed to
    /// callers of either interface.
    /// </summary>
    public class tsbApplyService : ItsbApplyService, tsbApplyT.Interface.Service.ItsbApplyService
    {
        /// <summary>
        /// Set only by the constructor; every read, insert, update and delete in this class goes
        /// through this repository.
        /// </summary>
        private ItsbApplyRepository _tsbApplyRepository;

        /// <summary>
        /// 建構子
        /// </summary>
        /// <param name="tsbApplyRepository"></param>
        public tsbApplyService(ItsbApplyRepository tsbApplyRepository)
        {
            this._tsbApplyRepository = tsbApplyRepository;
        }

        /// <summary>
        /// 新增
        /// </summary>
        /// <param name="pDataModel"></param>
        /// <returns></returns>
        public int NewData(tsbApplyDTO pDataModel)
        {
            // Holds whatever InsertData reports; stays 0 when no model is given.
            int ret = 0;
            // The parameterless TransactionScope joins an ambient transaction if one exists,
            // otherwise starts a new one; work inside commits only if Complete is called before
            // the scope is disposed.
            using (TransactionScope tsNewData = new TransactionScope())
            {
                ret = 0;

                try
                {
                    // A null model is not an error: nothing is saved, the scope still completes
                    // and the method returns 0.
                    if (pDataModel != null)
                    {
                        // Validation runs before mapping so a bad DTO throws before anything is
                        // written; its exception leaves this scope without Complete and the insert
                        // is rolled back.
                        CheckDataBeforeSave(pDataModel);

                        // Mapper.Map is AutoMapper's static API, so a DTO-to-entity mapping must
                        // already be configured when this runs.
                        tsbApply dataModel = Mapper.Map<tsbApply>(pDataModel);
                        ret = ret + _tsbApplyRepository.InsertData(dataModel);
                        CheckDataAfterSave(pDataModel);
                    }
                    // Reached only when no exception was thrown; the commit itself happens when
                    // the using block disposes the scope.
                    tsNewData.Complete();
                }
                catch (Exception)
                {

                    // Rethrows with the original stack; because Complete was skipped, disposing
                    // the scope rolls the transaction back.
                    throw;
                }
            }
            return ret;
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="pDataModel">updated data</param>
        /// <param name="ptsbYearOld">原主索引 key1</param>
        /// <param name="ptsbApplyNoOld">原主索引 key2</param>
        /// <returns></returns>
        public int EditData(tsbApplyDTO pDataModel, int ptsbYearOld, int ptsbApplyNoOld)
        {
            // Same transaction pattern as NewData: the lookup, the mapping and the update all
            // share this scope.
            using (TransactionScope tsEditData = new TransactionScope())
            {
                int ret = 0;
                try
                {
                    if (string.IsNullOrEmpty(ptsbYearOld.ToString()))
                    {
                        throw new ArgumentNullException("ptsbYearOld");
                    }
                    if (string.IsNullOrEmpty(ptsbApplyNoOld.ToString()))
                    {
                        throw new ArgumentNullException("ptsbApplyNoOld");
                    }
                    
                    // Looks up the stored row by the old key pair passed in separately, so the DTO
                    // may carry new key values; an entity with only those two keys set is the
                    // lookup template, and FirstOrDefault yields null when no row matches.
                    tsbApply dataModel = _tsbApplyRepository.SelectData(new tsbApply
                                                                    {
                                                                        tsbYear = ptsbYearOld,
                                                                        tsbApplyNo = ptsbApplyNoOld
                                                                    }).FirstOrDefault();

                    // If the DTO is null or no stored row matches the old keys, nothing is
                    // updated, the scope still completes and 0 is returned.
                    if (pDataModel != null && dataModel != null)
                    {
                        CheckDataBeforeSave(pDataModel);

                        //update model
                        Mapper.Map<tsbApplyDTO, tsbApply>(pDataModel, dataModel);
                        ret = ret + _tsbApplyRepository.UpdateData(dataModel);
                        CheckDataAfterSave(pDataModel);
                    }
                    tsEditData.Complete();
                }
                catch (Exception)
                {

                    throw;
                }
                // Returning inside the using block still disposes the scope first, which commits
                // because Complete was already called.
                return ret;
            }
        }

        /// <summary>
        /// 驗證資料
        /// </summary>
        /// <param name="pDataModel"></param>
        public void CheckDataBeforeSave(tsbApplyDTO pDataModel)
        {
            // Opens its own scope; when called from NewData or EditData it joins their
            // transaction, and throwing here without Complete dooms that outer transaction as
            // well.
            using (TransactionScope tsCheckDataBeforeSave = new TransactionScope())
            {
                try
                {
                    // Collects every failed check into one message before throwing, numbering each
                    // with idx and separating them with newlines, e.g. two failures give "1. …"
                    // then a newline then "2. …".
                    string CheckResult = string.Empty;
                    int idx = 1;
                    if (string.IsNullOrEmpty(pDataModel.tsbYear.ToString()))
                    {
                        CheckResult += (!string.IsNullOrEmpty(CheckResult) ? Environment.NewLine : string.Empty)
                                        + string.Format("{0}. tsbYear不得為空！", idx.ToString()); 
                        idx += 1;
                    }
                    if (string.IsNullOrEmpty(pDataModel.tsbApplyNo.ToString()))
                    {
                        CheckResult += (!string.IsNullOrEmpty(CheckResult) ? Environment.NewLine : string.Empty)
                                        + string.Format("{0}. tsbApplyNo不得為空！", idx.ToString()); 
                        idx += 1;
                    }
                    if (!string.IsNullOrEmpty(CheckResult))
                    {
                        // A plain Exception carrying all collected messages; the caller's
                        // transaction is aborted as it propagates.
                        throw new Exception(CheckResult);
                    }
              
                    tsCheckDataBeforeSave.Complete();
                }
                catch (Exception)
                {

                    throw;
                }
            }
        }
        public void CheckDataAfterSave(tsbApplyDTO pDataModel)
        {

        }


        /// <summary>
        /// 依條件模糊查詢，以分頁方式，取得資料
        /// </summary>
        /// <param name="pSearchValue"></param>
        /// <param name="pORDER"></param>
        /// <param name="pPageIndex"></param>
        /// <param name="pPageSize"></param>
        /// <param name="pTotalCount"></param>
        /// <returns></returns>
        public IEnumerable<tsbApplyDTO> SelectDataWithSearchByPage(Dictionary<string, string> pSearchValue,
                                                                        string pORDER, 
                                                                        int pPageIndex, 
                                                                        int pPageSize, 
                                                                        out int pTotalCount)
        {
            // Empty when no usable search values were given, in which case the repository gets no
            // extra conditions.
            string iWhere = GetSearchFilterSQL(pSearchValue);

            // The first argument is empty and the last is null here, just as in SelectAllData;
            // only the filter and the order string differ.
            var iDataQuery = _tsbApplyRepository.SelectAnyData("", iWhere, pORDER, null).AsQueryable();

            // Grouping on every listed column collapses rows that are identical across all of them
            // into one, so repeated rows from the repository appear only once; columns not listed
            // here are not carried into the result objects.
            var iDataQueryList = (from x in iDataQuery
                                group x by new
                                {
                                    x.tsbYear,
                                    x.tsbApplyNo,
                                    x.tsbTSBYear,
                                    x.tsbTrustSubsidyName,
                                    x.tsbPlanCode,
                                    x.tsbBgtYear,
                                    x.tsbBgtMonth,
                                    x.tsbBgtUnitNo,
                                    x.tsbApplyWordNum,
                                    x.tsbLastApplyWordNum,
                                    x.tsbMarkDate,
                                    x.tsbMarkUnitNo,
                                    x.tsbMarkUserNo,
                                    x.tsbWorkUnitNo,
                                    x.tsbWorkUserNo,
                                    x.tsbMoney,
                                    x.tsbMemo,
                                    x.tsbSubMemo,
                                    x.tsbCreateDTime,
                                    x.tsbCreateUser,
                                    x.tsbModifyDTime,
                                    x.tsbModifyUser,
                                    x.tsbPassFlag,
                                    x.tsbPassDTime,
                                    x.tsbPassUser,
                                    x.IsTransfer,
                                    x.IsInterest,
                                    x.tsbDecideNo,
                                    x.DtsbPassFlag ,
                                    x.DtsbMoney,
                                    x.tsbDecideDate,
                                    x.DtsbMemo,
                                    x.DtsbPassDTime,
                                    x.BtsbWorkUnitNo,
                                    x.BtsbWorkUserNo,
                                    x.HavePRIMDate
                                } into g
                                select new tsbApply
                                {
                                    tsbYear = g.Key.tsbYear,
                                    tsbApplyNo = g.Key.tsbApplyNo,
                                    tsbTSBYear = g.Key.tsbTSBYear,
                                    tsbTrustSubsidyName = g.Key.tsbTrustSubsidyName,
                                    tsbPlanCode = g.Key.tsbPlanCode,
                                    tsbBgtYear = g.Key.tsbBgtYear,
                                    tsbBgtMonth = g.Key.tsbBgtMonth,
                                    tsbBgtUnitNo = g.Key.tsbBgtUnitNo,
                                    tsbApplyWordNum = g.Key.tsbApplyWordNum,
                                    tsbLastApplyWordNum = g.Key.tsbLastApplyWordNum,
                                    tsbMarkDate = g.Key.tsbMarkDate,
                                    tsbMarkUnitNo = g.Key.tsbMarkUnitNo,
                                    tsbMarkUserNo = g.Key.tsbMarkUserNo,
                                    tsbWorkUnitNo = g.Key.tsbWorkUnitNo,
                                    tsbWorkUserNo = g.Key.tsbWorkUserNo,
                                    tsbMoney = g.Key.tsbMoney,
                                    tsbMemo = g.Key.tsbMemo,
                                    tsbSubMemo = g.Key.tsbSubMemo,
                                    tsbCreateDTime = g.Key.tsbCreateDTime,
                                    tsbCreateUser = g.Key.tsbCreateUser,
                                    tsbModifyDTime = g.Key.tsbModifyDTime,
                                    tsbModifyUser = g.Key.tsbModifyUser,
                                    tsbPassFlag = g.Key.tsbPassFlag,
                                    tsbPassDTime = g.Key.tsbPassDTime,
                                    tsbPassUser = g.Key.tsbPassUser,
                                    IsTransfer = g.Key.IsTransfer,
                                    IsInterest = g.Key.IsInterest,
                                    tsbDecideNo = g.Key.tsbDecideNo, 
                                    DtsbPassFlag = g.Key.DtsbPassFlag ,
                                    DtsbMoney = g.Key.DtsbMoney,
                                    tsbDecideDate = g.Key.tsbDecideDate,
                                    DtsbMemo = g.Key.DtsbMemo,
                                    DtsbPassDTime = g.Key.DtsbPassDTime,
                                    BtsbWorkUnitNo = g.Key.BtsbWorkUnitNo,
                                    BtsbWorkUserNo = g.Key.BtsbWorkUserNo,
                                    HavePRIMDate = g.Key.HavePRIMDate
                                }).ToList();

            // Counts all distinct grouped rows before paging, so callers can work out the page
            // count; e.g. 45 rows with a page size of 10 gives 5 pages.
            pTotalCount = iDataQueryList.Count();

            // pPageIndex is zero-based: index 2 with size 10 skips 20 rows and takes rows 21 to
            // 30; a last page may hold fewer, e.g. index 4 of 45 rows returns 5.
            var data = iDataQueryList.AsQueryable().Skip(pPageIndex * pPageSize).Take(pPageSize);
            
            // Only the requested page is converted to DTOs; the full grouped list was already
            // materialized by ToList above.
            return Mapper.Map<IEnumerable<tsbApplyDTO>>(data);
        }

        /// <summary>
        /// 依條件模糊查詢，以分頁方式，取得資料
        /// </summary>
        /// <param name="pSearchValue"></param>
        /// <param name="pPageIndex"></param>
        /// <param name="pPageSize"></param>
        /// <param name="pTotalCount"></param>
        /// <returns></returns>
        public IEnumerable<tsbApplyDTO> SelectDataWithSearchByPage(Dictionary<string, string> pSearchValue,
                                                                        int pPageIndex, 
                                                                        int pPageSize, 
                                                                        out int pTotalCount)
        {
            // Default order for callers that give none: in SQL, DESC here applies only to
            // tsbApplyNo, so years sort ascending and application numbers descend within each
            // year.
            return SelectDataWithSearchByPage(pSearchValue, "A.tsbYear,A.tsbApplyNo  DESC", 
                                                pPageIndex, pPageSize, out pTotalCount);
        }

        /// <summary>
        /// 將查詢值中的單引號跳脫，避免 SQL 隱碼
        /// </summary>
        /// <param name="pValue"></param>
        /// <returns></returns>
        private static string SqlValue(string pValue)
        {
            // Doubles every single quote so the value stays inside the quoted SQL literal it is
            // placed in, e.g. a'b becomes a''b; null is returned as is.
            return pValue == null ? pValue : pValue.Replace("'", "''");
        }

        /// <summary>
        /// 產生查詢條件
        /// </summary>
        /// <param name="pSearchValue"></param>
        /// <returns></returns>
        private string GetSearchFilterSQL(Dictionary<string, string> pSearchValue)
        {
            // Built up as a run of clauses, each beginning with AND and ending with a newline, so
            // the whole string can follow another condition.
            string iWhere = "";
            string iKey = "";

            // A null or empty dictionary yields an empty string; keys that are absent or map to
            // null or empty text add no clause.
            if (pSearchValue != null && pSearchValue.Count > 0)
            {
                iKey = "tsbYear";
                if (pSearchValue.ContainsKey(iKey) 
                    && !string.IsNullOrEmpty(pSearchValue[iKey]))
                {
                    // Substring match on the column as text, e.g. a value of 10 gives "AND
                    // A.tsbYear LIKE '%10%' ", which also matches 110 or 210; SQL Server converts
                    // a numeric column for LIKE.
                    iWhere += "AND A.tsbYear LIKE '%" + SqlValue(pSearchValue[iKey]) + "%' " + Environment.NewLine;
                }
                iKey = "tsbApplyNo";
                if (pSearchValue.ContainsKey(iKey) 
                    && !string.IsNullOrEmpty(pSearchValue[iKey]))
                {
                    iWhere += "AND A.tsbApplyNo LIKE '%" + SqlValue(pSearchValue[iKey]) + "%' " + Environment.NewLine;
                }
                iKey = "tsbTSBYear";
                if (pSearchValue.ContainsKey(iKey) 
                    && !string.IsNullOrEmpty(pSearchValue[iKey]))
                {
                    iWhere += "AND A.tsbTSBYear LIKE '%" + SqlValue(pSearchValue[iKey]) + "%' " + Environment.NewLine;
                }
                iKey = "tsbTrustSubsidyName";
                if (pSearchValue.ContainsKey(iKey) 
                    && !string.IsNullOrEmpty(pSearchValue[iKey]))
                {
                    iWhere += "AND A.tsbTrustSubsidyName LIKE '%" + SqlValue(pSearchValue[iKey]) + "%' " + Environment.NewLine;
                }
                // Filters on tsbKindID even though that column is not among the grouped output
                // fields, so it narrows rows without being returned.
                iKey = "tsbKindID";
                if (pSearchValue.ContainsKey(iKey) 
                    && !string.IsNullOrEmpty(pSearchValue[iKey]))
                {
                    iWhere += "AND A.tsbKindID LIKE '%" + SqlValue(pSearchValue[iKey]) + "%' " + Environment.NewLine;
                }
                iKey = "tsbPlanCode";
                if (pSearchValue.ContainsKey(iKey) 
                    && !string.IsNullOrEmpty(pSearchValue[iKey]))
                {
                    iWhere += "AND A.tsbPlanCode LIKE '%" + SqlValue(pSearchValue[iKey]) + "%' " + Environment.NewLine;
                }
                iKey = "tsbBgtYear";
                if (pSearchValue.ContainsKey(iKey) 
                    && !string.IsNullOrEmpty(pSearchValue[iKey]))
                {
                    iWhere += "AND A.tsbBgtYear LIKE '%" + SqlValue(pSearchValue[iKey]) + "%' " + Environment.NewLine;
                }
                iKey = "tsbBgtMonth";
                if (pSearchValue.ContainsKey(iKey)
                    && !string.IsNullOrEmpty(pSearchValue[iKey]))
                {
                    iWhere += "AND A.tsbBgtMonth LIKE '%" + SqlValue(pSearchValue[iKey]) + "%' " + Environment.NewLine;
                }
                iKey = "tsbBgtUnitNo";
                if (pSearchValue.ContainsKey(iKey)
                    && !string.IsNullOrEmpty(pSearchValue[iKey]))
                {
                    iWhere += "AND A.tsbBgtUnitNo LIKE '%" + SqlValue(pSearchValue[iKey]) + "%' " + Environment.NewLine;
                }
                iKey = "tsbApplyWordNum";
                if (pSearchValue.ContainsKey(iKey) 
                    && !string.IsNullOrEmpty(pSearchValue[iKey]))
                {
                    // The two OR branches are wrapped in parentheses so the OR applies only to
                    // these two columns and does not break the surrounding AND chain.
                    iWhere += "AND ( A.tsbApplyWordNum LIKE '%" + SqlValue(pSearchValue[iKey]) + "%' " + Environment.NewLine;
                    iWhere += "OR A.tsbLastApplyWordNum LIKE '%" + SqlValue(pSearchValue[iKey]) + "%' )" + Environment.NewLine;
                }
                iKey = "tsbMarkDate";
                if (pSearchValue.ContainsKey(iKey) 
                    && !string.IsNullOrEmpty(pSearchValue[iKey]))
                {
                    // Style 111 renders the date as year/month/day with slashes, so the search
                    // text must use that layout to match, and a partial value such as just the
                    // year also matches.
                    iWhere += "AND convert(varchar(10),A.tsbMarkDate,111) LIKE '%" + SqlValue(pSearchValue[iKey]) + "%' " + Environment.NewLine;
                }
                iKey = "tsbMarkUnitNo";
                if (pSearchValue.ContainsKey(iKey) 
                    && !string.IsNullOrEmpty(pSearchValue[iKey]))
                {
                    iWhere += "AND A.tsbMarkUnitNo LIKE '%" + SqlValue(pSearchValue[iKey]) + "%' " + Environment.NewLine;
                }
                iKey = "tsbMarkUserNo";
                if (pSearchValue.ContainsKey(iKey) 
                    && !string.IsNullOrEmpty(pSearchValue[iKey]))
                {
                    iWhere += "AND A.tsbMarkUserNo LIKE '%" + SqlValue(pSearchValue[iKey]) + "%' " + Environment.NewLine;
                }
                iKey = "tsbWorkUnitNo";
                if (pSearchValue.ContainsKey(iKey) 
                    && !string.IsNullOrEmpty(pSearchValue[iKey]))
                {
                    // Unlike the other fields this is an exact match, not LIKE; it compares
                    // against BtsbWorkUnitNo when that is not null and falls back to tsbWorkUnitNo
                    // otherwise.
                    iWhere += "AND isnull(BtsbWorkUnitNo, tsbWorkUnitNo) = '" + SqlValue(pSearchValue[iKey]) + "' " + Environment.NewLine;
                }
                iKey = "tsbWorkUserNo";
                if (pSearchValue.ContainsKey(iKey) 
                    && !string.IsNullOrEmpty(pSearchValue[iKey]))
                {
                    iWhere += "AND A.tsbWorkUserNo LIKE '%" + SqlValue(pSearchValue[iKey]) + "%' " + Environment.NewLine;
                }
                iKey = "BtsbWorkUserNo";
                if (pSearchValue.ContainsKey(iKey) 
                    && !string.IsNullOrEmpty(pSearchValue[iKey]))
                {
                    iWhere += "AND A.BtsbWorkUserNo LIKE '%" + SqlValue(pSearchValue[iKey]) + "%' " + Environment.NewLine;
                }
                iKey = "tsbMoney";
                if (pSearchValue.ContainsKey(iKey) 
                    && !string.IsNullOrEmpty(pSearchValue[iKey]))
                {
                    iWhere += "AND A.tsbMoney LIKE '%" + SqlValue(pSearchValue[iKey]) + "%' " + Environment.NewLine;
                }
                iKey = "tsbMemo";
                if (pSearchValue.ContainsKey(iKey) 
                    && !string.IsNullOrEmpty(pSearchValue[iKey]))
                {
                    iWhere += "AND A.tsbMemo LIKE '%" + SqlValue(pSearchValue[iKey]) + "%' " + Environment.NewLine;
                }
                iKey = "DtsbMemo";
                if (pSearchValue.ContainsKey(iKey) 
                    && !string.IsNullOrEmpty(pSearchValue[iKey]))
                {
                    iWhere += "AND A.DtsbMemo LIKE '%" + SqlValue(pSearchValue[iKey]) + "%' " + Environment.NewLine;
                }
                iKey = "tsbSubMemo";
                if (pSearchValue.ContainsKey(iKey) 
                    && !string.IsNullOrEmpty(pSearchValue[iKey]))
                {
                    iWhere += "AND A.tsbSubMemo LIKE '%" + SqlValue(pSearchValue[iKey]) + "%' " + Environment.NewLine;
                }
                iKey = "tsbCreateDTime";
                if (pSearchValue.ContainsKey(iKey) 
                    && !string.IsNullOrEmpty(pSearchValue[iKey]))
                {
                    iWhere += "AND A.tsbCreateDTime LIKE '%" + SqlValue(pSearchValue[iKey]) + "%' " + Environment.NewLine;
                }
                iKey = "tsbCreateUser";
                if (pSearchValue.ContainsKey(iKey) 
                    && !string.IsNullOrEmpty(pSearchValue[iKey]))
                {
                    iWhere += "AND A.tsbCreateUser LIKE '%" + SqlValue(pSearchValue[iKey]) + "%' " + Environment.NewLine;
                }
                iKey = "tsbModifyDTime";
                if (pSearchValue.ContainsKey(iKey) 
                    && !string.IsNullOrEmpty(pSearchValue[iKey]))
                {
                    iWhere += "AND A.tsbModifyDTime LIKE '%" + SqlValue(pSearchValue[iKey]) + "%' " + Environment.NewLine;
                }
                iKey = "tsbModifyUser";
                if (pSearchValue.ContainsKey(iKey) 
                    && !string.IsNullOrEmpty(pSearchValue[iKey]))
                {
                    iWhere += "AND A.tsbModifyUser LIKE '%" + SqlValue(pSearchValue[iKey]) + "%' " + Environment.NewLine;
                }
                iKey = "DtsbPassFlag";
                if (pSearchValue.ContainsKey(iKey) 
                    && !string.IsNullOrEmpty(pSearchValue[iKey]))
                {
                    iWhere += "AND A.DtsbPassFlag LIKE '%" + SqlValue(pSearchValue[iKey]) + "%' " + Environment.NewLine;
                }
                iKey = "tsbPassDTime";
                if (pSearchValue.ContainsKey(iKey) 
                    && !string.IsNullOrEmpty(pSearchValue[iKey]))
                {
                    iWhere += "AND A.tsbPassDTime LIKE '%" + SqlValue(pSearchValue[iKey]) + "%' " + Environment.NewLine;
                }
                iKey = "tsbPassUser";
                if (pSearchValue.ContainsKey(iKey) 
                    && !string.IsNullOrEmpty(pSearchValue[iKey]))
                {
                    iWhere += "AND A.tsbPassUser LIKE '%" + SqlValue(pSearchValue[iKey]) + "%' " + Environment.NewLine;
                }
                // Like tsbKindID, this narrows the rows by a column that does not appear in the
                // grouped output.
                iKey = "DtsbPayeeName";
                if (pSearchValue.ContainsKey(iKey) 
                    && !string.IsNullOrEmpty(pSearchValue[iKey]))
                {
                    iWhere += "AND A.DtsbPayeeName LIKE '%" + SqlValue(pSearchValue[iKey]) + "%' " + Environment.NewLine;
                }
            }
            // Several keys combine with AND, so a row must satisfy every clause that was added.
            return iWhere;
        }

        /// <summary>
        /// 取得所有資料
        /// </summary>
        /// <returns></returns>
        public IEnumerable<tsbApplyDTO> SelectAllData()
        {
            // No filter, order or grouping is applied; every row the repository returns is mapped,
            // without the duplicate collapse or paging done by SelectDataWithSearchByPage.
            return Mapper.Map<IEnumerable<tsbApplyDTO>>(_tsbApplyRepository.SelectAnyData("", "", "", null));
        }

        /// <summary>
        /// 依主索引 key 取得資料
        /// </summary>
        /// <param name="ptsbYear"></param>
        /// <param name="ptsbApplyNo"></param>
        /// <returns></returns>
        public IEnumerable<tsbApplyDTO> SelectDataByKeys(int ptsbYear, int ptsbApplyNo)
        {
            if (string.IsNullOrEmpty(ptsbYear.ToString()))
            {
                throw new ArgumentNullException("ptsbYear");
            }
            if (string.IsNullOrEmpty(ptsbApplyNo.ToString()))
            {
                throw new ArgumentNullException("ptsbApplyNo");
            }
            
            // The repository is given an entity with only the two key fields set as its lookup
            // template; the result is a sequence, empty when no row matches.
            return Mapper.Map<IEnumerable<tsbApplyDTO>>(_tsbApplyRepository.SelectData(new tsbApply
                                                            {
                                                                tsbYear = ptsbYear,
                                                                tsbApplyNo = ptsbApplyNo
                                                            }));
        }

        /// <summary>
        /// 依主索引 key 刪除資料
        /// </summary>
        /// <param name="ptsbYear"></param>
        /// <param name="ptsbApplyNo"></param>
        /// <returns></returns>
        public int DeleteDataByKeys(int ptsbYear, int ptsbApplyNo)
        {
            if (string.IsNullOrEmpty(ptsbYear.ToString()))
            {
                throw new ArgumentNullException("ptsbYear");
            }
            if (string.IsNullOrEmpty(ptsbApplyNo.ToString()))
            {
                throw new ArgumentNullException("ptsbApplyNo");
            }
            // Deletion runs in its own scope so it joins any ambient transaction of the caller and
            // rolls back if DeleteData throws.
            using (TransactionScope tsDeleteDataByKeys = new TransactionScope())
            {
                int ret = 0;
                try
                {
                    // Returns whatever DeleteData reports for the key pair; a key pair with no
                    // stored row is not treated as an error here.
                    ret = _tsbApplyRepository.DeleteData(new tsbApply
                    {
                        tsbYear = ptsbYear,
                        tsbApplyNo = ptsbApplyNo
                    });
                    tsDeleteDataByKeys.Complete();
                }
                catch (Exception)
                {

                    throw;
                }
                return ret;
            }
        }
    }
}
