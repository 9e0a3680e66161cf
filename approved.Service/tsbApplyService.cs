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
    public class tsbApplyService : ItsbApplyService, tsbApplyT.Interface.Service.ItsbApplyService
    {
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
            int ret = 0;
            using (TransactionScope tsNewData = new TransactionScope())
            {
                Transaction tran = Transaction.Current;
                ret = 0;

                try
                {
                    if (pDataModel != null)
                    {
                        CheckDataBeforeSave(pDataModel);

                        tsbApply dataModel = Mapper.Map<tsbApply>(pDataModel);
                        ret = ret + _tsbApplyRepository.InsertData(dataModel);
                        CheckDataAfterSave(pDataModel);
                    }
                    tsNewData.Complete();
                }
                catch (Exception)
                {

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
                    
                    tsbApply dataModel = _tsbApplyRepository.SelectData(new tsbApply
                                                                    {
                                                                        tsbYear = ptsbYearOld,
                                                                        tsbApplyNo = ptsbApplyNoOld
                                                                    }).FirstOrDefault();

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
                return ret;
            }
        }

        /// <summary>
        /// 驗證資料
        /// </summary>
        /// <param name="pDataModel"></param>
        public void CheckDataBeforeSave(tsbApplyDTO pDataModel)
        {
            using (TransactionScope tsCheckDataBeforeSave = new TransactionScope())
            {
                try
                {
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
            string iWhere = GetSearchFilterSQL(pSearchValue);

            var iDataQuery = _tsbApplyRepository.SelectAnyData("", iWhere, pORDER, null).AsQueryable();

            var iDataQueryList = new List<tsbApply>();
            iDataQueryList = (from x in iDataQuery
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

            pTotalCount = iDataQueryList.Count();

            var data = iDataQueryList.AsQueryable().Skip(pPageIndex * pPageSize).Take(pPageSize);
            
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
            return pValue == null ? pValue : pValue.Replace("'", "''");
        }

        /// <summary>
        /// 產生查詢條件
        /// </summary>
        /// <param name="pSearchValue"></param>
        /// <returns></returns>
        private string GetSearchFilterSQL(Dictionary<string, string> pSearchValue)
        {
            string iWhere = "";
            string KeyUp = "";

            if (pSearchValue != null && pSearchValue.Count > 0)
            {
                KeyUp = "tsbYear";
                if (pSearchValue.ContainsKey(KeyUp) 
                    && !string.IsNullOrEmpty(pSearchValue[KeyUp]))
                {
                    iWhere += "AND A.tsbYear LIKE '%" + SqlValue(pSearchValue[KeyUp]) + "%' " + Environment.NewLine;
                }
                KeyUp = "tsbApplyNo";
                if (pSearchValue.ContainsKey(KeyUp) 
                    && !string.IsNullOrEmpty(pSearchValue[KeyUp]))
                {
                    iWhere += "AND A.tsbApplyNo LIKE '%" + SqlValue(pSearchValue[KeyUp]) + "%' " + Environment.NewLine;
                }
                KeyUp = "tsbTSBYear";
                if (pSearchValue.ContainsKey(KeyUp) 
                    && !string.IsNullOrEmpty(pSearchValue[KeyUp]))
                {
                    iWhere += "AND A.tsbTSBYear LIKE '%" + SqlValue(pSearchValue[KeyUp]) + "%' " + Environment.NewLine;
                }
                KeyUp = "tsbTrustSubsidyName";
                if (pSearchValue.ContainsKey(KeyUp) 
                    && !string.IsNullOrEmpty(pSearchValue[KeyUp]))
                {
                    iWhere += "AND A.tsbTrustSubsidyName LIKE '%" + SqlValue(pSearchValue[KeyUp]) + "%' " + Environment.NewLine;
                }
                KeyUp = "tsbKindID";
                if (pSearchValue.ContainsKey(KeyUp) 
                    && !string.IsNullOrEmpty(pSearchValue[KeyUp]))
                {
                    iWhere += "AND A.tsbKindID LIKE '%" + SqlValue(pSearchValue[KeyUp]) + "%' " + Environment.NewLine;
                }
                KeyUp = "tsbPlanCode";
                if (pSearchValue.ContainsKey(KeyUp) 
                    && !string.IsNullOrEmpty(pSearchValue[KeyUp]))
                {
                    iWhere += "AND A.tsbPlanCode LIKE '%" + SqlValue(pSearchValue[KeyUp]) + "%' " + Environment.NewLine;
                }
                KeyUp = "tsbBgtYear";
                if (pSearchValue.ContainsKey(KeyUp) 
                    && !string.IsNullOrEmpty(pSearchValue[KeyUp]))
                {
                    iWhere += "AND A.tsbBgtYear LIKE '%" + SqlValue(pSearchValue[KeyUp]) + "%' " + Environment.NewLine;
                }
                KeyUp = "tsbBgtMonth";
                if (pSearchValue.ContainsKey(KeyUp)
                    && !string.IsNullOrEmpty(pSearchValue[KeyUp]))
                {
                    iWhere += "AND A.tsbBgtMonth LIKE '%" + SqlValue(pSearchValue[KeyUp]) + "%' " + Environment.NewLine;
                }
                KeyUp = "tsbBgtUnitNo";
                if (pSearchValue.ContainsKey(KeyUp)
                    && !string.IsNullOrEmpty(pSearchValue[KeyUp]))
                {
                    iWhere += "AND A.tsbBgtUnitNo LIKE '%" + SqlValue(pSearchValue[KeyUp]) + "%' " + Environment.NewLine;
                }
                KeyUp = "tsbApplyWordNum";
                if (pSearchValue.ContainsKey(KeyUp) 
                    && !string.IsNullOrEmpty(pSearchValue[KeyUp]))
                {
                    iWhere += "AND ( A.tsbApplyWordNum LIKE '%" + SqlValue(pSearchValue[KeyUp]) + "%' " + Environment.NewLine;
                    iWhere += "OR A.tsbLastApplyWordNum LIKE '%" + SqlValue(pSearchValue[KeyUp]) + "%' )" + Environment.NewLine;
                }
                KeyUp = "tsbMarkDate";
                if (pSearchValue.ContainsKey(KeyUp) 
                    && !string.IsNullOrEmpty(pSearchValue[KeyUp]))
                {
                    iWhere += "AND convert(varchar(10),A.tsbMarkDate,111) LIKE '%" + SqlValue(pSearchValue[KeyUp]) + "%' " + Environment.NewLine;
                }
                KeyUp = "tsbMarkUnitNo";
                if (pSearchValue.ContainsKey(KeyUp) 
                    && !string.IsNullOrEmpty(pSearchValue[KeyUp]))
                {
                    iWhere += "AND A.tsbMarkUnitNo LIKE '%" + SqlValue(pSearchValue[KeyUp]) + "%' " + Environment.NewLine;
                }
                KeyUp = "tsbMarkUserNo";
                if (pSearchValue.ContainsKey(KeyUp) 
                    && !string.IsNullOrEmpty(pSearchValue[KeyUp]))
                {
                    iWhere += "AND A.tsbMarkUserNo LIKE '%" + SqlValue(pSearchValue[KeyUp]) + "%' " + Environment.NewLine;
                }
                KeyUp = "tsbWorkUnitNo";
                if (pSearchValue.ContainsKey(KeyUp) 
                    && !string.IsNullOrEmpty(pSearchValue[KeyUp]))
                {
                    iWhere += "AND isnull(BtsbWorkUnitNo, tsbWorkUnitNo) = '" + SqlValue(pSearchValue[KeyUp]) + "' " + Environment.NewLine;
                }
                KeyUp = "tsbWorkUserNo";
                if (pSearchValue.ContainsKey(KeyUp) 
                    && !string.IsNullOrEmpty(pSearchValue[KeyUp]))
                {
                    iWhere += "AND A.tsbWorkUserNo LIKE '%" + SqlValue(pSearchValue[KeyUp]) + "%' " + Environment.NewLine;
                }
                KeyUp = "BtsbWorkUserNo";
                if (pSearchValue.ContainsKey(KeyUp) 
                    && !string.IsNullOrEmpty(pSearchValue[KeyUp]))
                {
                    iWhere += "AND A.BtsbWorkUserNo LIKE '%" + SqlValue(pSearchValue[KeyUp]) + "%' " + Environment.NewLine;
                }
                KeyUp = "tsbMoney";
                if (pSearchValue.ContainsKey(KeyUp) 
                    && !string.IsNullOrEmpty(pSearchValue[KeyUp]))
                {
                    iWhere += "AND A.tsbMoney LIKE '%" + SqlValue(pSearchValue[KeyUp]) + "%' " + Environment.NewLine;
                }
                KeyUp = "tsbMemo";
                if (pSearchValue.ContainsKey(KeyUp) 
                    && !string.IsNullOrEmpty(pSearchValue[KeyUp]))
                {
                    iWhere += "AND A.tsbMemo LIKE '%" + SqlValue(pSearchValue[KeyUp]) + "%' " + Environment.NewLine;
                }
                KeyUp = "DtsbMemo";
                if (pSearchValue.ContainsKey(KeyUp) 
                    && !string.IsNullOrEmpty(pSearchValue[KeyUp]))
                {
                    iWhere += "AND A.DtsbMemo LIKE '%" + SqlValue(pSearchValue[KeyUp]) + "%' " + Environment.NewLine;
                }
                KeyUp = "tsbSubMemo";
                if (pSearchValue.ContainsKey(KeyUp) 
                    && !string.IsNullOrEmpty(pSearchValue[KeyUp]))
                {
                    iWhere += "AND A.tsbSubMemo LIKE '%" + SqlValue(pSearchValue[KeyUp]) + "%' " + Environment.NewLine;
                }
                KeyUp = "tsbCreateDTime";
                if (pSearchValue.ContainsKey(KeyUp) 
                    && !string.IsNullOrEmpty(pSearchValue[KeyUp]))
                {
                    iWhere += "AND A.tsbCreateDTime LIKE '%" + SqlValue(pSearchValue[KeyUp]) + "%' " + Environment.NewLine;
                }
                KeyUp = "tsbCreateUser";
                if (pSearchValue.ContainsKey(KeyUp) 
                    && !string.IsNullOrEmpty(pSearchValue[KeyUp]))
                {
                    iWhere += "AND A.tsbCreateUser LIKE '%" + SqlValue(pSearchValue[KeyUp]) + "%' " + Environment.NewLine;
                }
                KeyUp = "tsbModifyDTime";
                if (pSearchValue.ContainsKey(KeyUp) 
                    && !string.IsNullOrEmpty(pSearchValue[KeyUp]))
                {
                    iWhere += "AND A.tsbModifyDTime LIKE '%" + SqlValue(pSearchValue[KeyUp]) + "%' " + Environment.NewLine;
                }
                KeyUp = "tsbModifyUser";
                if (pSearchValue.ContainsKey(KeyUp) 
                    && !string.IsNullOrEmpty(pSearchValue[KeyUp]))
                {
                    iWhere += "AND A.tsbModifyUser LIKE '%" + SqlValue(pSearchValue[KeyUp]) + "%' " + Environment.NewLine;
                }
                KeyUp = "DtsbPassFlag";
                if (pSearchValue.ContainsKey(KeyUp) 
                    && !string.IsNullOrEmpty(pSearchValue[KeyUp]))
                {
                    iWhere += "AND A.DtsbPassFlag LIKE '%" + SqlValue(pSearchValue[KeyUp]) + "%' " + Environment.NewLine;
                }
                KeyUp = "tsbPassDTime";
                if (pSearchValue.ContainsKey(KeyUp) 
                    && !string.IsNullOrEmpty(pSearchValue[KeyUp]))
                {
                    iWhere += "AND A.tsbPassDTime LIKE '%" + SqlValue(pSearchValue[KeyUp]) + "%' " + Environment.NewLine;
                }
                KeyUp = "tsbPassUser";
                if (pSearchValue.ContainsKey(KeyUp) 
                    && !string.IsNullOrEmpty(pSearchValue[KeyUp]))
                {
                    iWhere += "AND A.tsbPassUser LIKE '%" + SqlValue(pSearchValue[KeyUp]) + "%' " + Environment.NewLine;
                }
                KeyUp = "DtsbPayeeName";
                if (pSearchValue.ContainsKey(KeyUp) 
                    && !string.IsNullOrEmpty(pSearchValue[KeyUp]))
                {
                    iWhere += "AND A.DtsbPayeeName LIKE '%" + SqlValue(pSearchValue[KeyUp]) + "%' " + Environment.NewLine;
                }
            }
            return iWhere;
        }

        /// <summary>
        /// 取得所有資料
        /// </summary>
        /// <returns></returns>
        public IEnumerable<tsbApplyDTO> SelectAllData()
        {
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
            using (TransactionScope tsDeleteDataByKeys = new TransactionScope())
            {
                int ret = 0;
                try
                {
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
