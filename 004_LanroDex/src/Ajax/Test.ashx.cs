/*
 * Answers every request with a fixed set of nine sample task records, packaged in the Ext.Net
 * store response format so a grid or store can load them. Nothing from the request is read. The
 * list is rebuilt on each call, so the task ids are new GUIDs and the dates are set relative to
 * the server's current time. The records differ only in department, user name, title and start
 * offset.
 */
using System;
using System.Collections.Generic;
using System.Web;
using Ext.Net;
using LanroDex;

namespace LanroDex.Ajax
{
    /// <summary>
    /// Test 的摘要说明
    /// </summary>
    public class Test : IHttpHandler
    {
        /// <summary>
        /// Builds the sample list, counts it, serializes it to JSON and returns it. No paging,
        /// sorting or filtering parameters are applied.
        /// </summary>
        public void ProcessRequest(HttpContext context)
        {
            List<NewShopTaskList> list = new List<NewShopTaskList>()
            {
            new NewShopTaskList()
            {
             // Offsets are in days from the moment of the request. Most records start five days
             // back and were handled one day back, four days apart. The second record starts six
             // days back, five days apart.
             BeginDate= DateTime.Now.AddDays(-5.0),
             DealDate=DateTime.Now.AddDays(-1.0),
            
              FSname="待审批",
              ShopName="IT部",
              TaskId=Guid.NewGuid().ToString(),
              TaskTitel="市内交通费报销",
                UserName="demo.user1",
                 PTName="项目报销"
           },
           new NewShopTaskList()
            {
             BeginDate= DateTime.Now.AddDays(-6.0),
             DealDate=DateTime.Now.AddDays(-1.0),
            
              FSname="待审批",
              ShopName="IT部",
              TaskId=Guid.NewGuid().ToString(),
              TaskTitel="加班餐费报销",
                UserName="demo.user1",
                 PTName="项目报销"
           },
           new NewShopTaskList()
            {
             BeginDate= DateTime.Now.AddDays(-5.0),
             DealDate=DateTime.Now.AddDays(-1.0),
            
              FSname="待审批",
              ShopName="IT部",
              TaskId=Guid.NewGuid().ToString(),
              TaskTitel="市内交通费报销",
                UserName="demo.user2",
                 PTName="项目报销"
           },
           new NewShopTaskList()
            {
             BeginDate= DateTime.Now.AddDays(-5.0),
             DealDate=DateTime.Now.AddDays(-1.0),
            
              FSname="待审批",
              ShopName="采购部",
              TaskId=Guid.NewGuid().ToString(),
              TaskTitel="市内交通费报销",
                UserName="demo.user2",
                 PTName="项目报销"
           },
            new NewShopTaskList()
            {
             BeginDate= DateTime.Now.AddDays(-5.0),
             DealDate=DateTime.Now.AddDays(-1.0),
            
              FSname="待审批",
              ShopName="采购部",
              TaskId=Guid.NewGuid().ToString(),
              TaskTitel="市内交通费报销",
                UserName="demo.user2",
                 PTName="项目报销"
           },
            new NewShopTaskList()
            {
             BeginDate= DateTime.Now.AddDays(-5.0),
             DealDate=DateTime.Now.AddDays(-1.0),
            
              FSname="待审批",
              ShopName="采购部",
              TaskId=Guid.NewGuid().ToString(),
              TaskTitel="市内交通费报销",
                UserName="demo.user2",
                 PTName="项目报销"
           },
            new NewShopTaskList()
            {
             BeginDate= DateTime.Now.AddDays(-5.0),
             DealDate=DateTime.Now.AddDays(-1.0),
            
              FSname="待审批",
              ShopName="财务部",
              TaskId=Guid.NewGuid().ToString(),
              TaskTitel="市内交通费报销",
                UserName="demo.user2",
                 PTName="项目报销"
           },
           new NewShopTaskList()
            {
             BeginDate= DateTime.Now.AddDays(-5.0),
             DealDate=DateTime.Now.AddDays(-1.0),
            
              FSname="待审批",
              ShopName="财务部",
              TaskId=Guid.NewGuid().ToString(),
              TaskTitel="市内交通费报销",
                UserName="demo.user2",
                 PTName="项目报销"
           },
           new NewShopTaskList()
            {
             BeginDate= DateTime.Now.AddDays(-5.0),
             DealDate=DateTime.Now.AddDays(-1.0),
            
              FSname="待审批",
              ShopName="财务部",
              TaskId=Guid.NewGuid().ToString(),
              TaskTitel="市内交通费报销",
                UserName="demo.user2",
                 PTName="项目报销"
           }
           

            };

            // This wrapper carries the row data together with a total count that an Ext.Net store
            // can use for paging.
            StoreResponseData data = new StoreResponseData();

            // The total equals the full list size, nine, because the whole list is sent as one
            // page.
            data.Total = list.Count;
            // The list is serialized to a JSON string here, and that string becomes the store's
            // data payload.
            data.Data = JSON.Serialize(list);
            // Return writes the assembled store response out as the reply to this request.
            data.Return();

        }

        /// <summary>
        /// Returning false means ASP.NET does not reuse this handler instance for another request.
        /// </summary>
        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
    }
}
