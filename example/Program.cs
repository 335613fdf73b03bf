// 示例：做宿主程序的那一份——启动两个替身，建表，插入样例行，再把库的每个公开调用运行一次。
using System;
using System.Configuration;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Resources;
using SqlServerStandIn;
using WipStandIn;
using zalsaTor.LOG.Entity;
using zalsaTor.LOG.EnumType;
using zalsaTor.LOG.Service;
using zalsaTor.ORM;
using zalsaTor.Report.Service;
using AlertService = zalsaTor.Report.Service.AlertService;

string connectionString = ConfigurationManager.ConnectionStrings["DbModelLog"].ConnectionString;
string dataSource = new SqlConnectionStringBuilder(connectionString).DataSource;
var settings = new ResourceManager("zalsaTor.Properties.Resources", typeof(OperationService).Assembly);
using var sql = new TdsServer(int.Parse(dataSource.Substring(dataSource.IndexOf(',') + 1)));
// The WIP listener takes both base URLs from the resources of the assembly holding
// OperationService and records every POST made under either of them.
using var wip = new WipServer(settings.GetString("WipUrl"), settings.GetString("WipUrl2"));

// Each call opens its own connection and sends the text as one batch with the given parameters;
// nothing stays open between calls.
void Execute(string text, params SqlParameter[] parameters)
{
    using var connection = new SqlConnection(connectionString);
    using var command = new SqlCommand(text, connection);
    command.Parameters.AddRange(parameters);
    connection.Open();
    command.ExecuteNonQuery();
}

Execute(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "ORM", "Schema.sql")));
// BASEMaterialView is created as a plain table in database SELNETOR_WB19011_CORE, holding
// materials 1 to 3 that the materialid values below point to; two of them share typename 钢板.
Execute("CREATE TABLE SELNETOR_WB19011_CORE.[dbo].[BASEMaterialView] (id INT NOT NULL, typename NVARCHAR(50) NULL)");
foreach (var (id, typename) in new[] { (1, "钢板"), (2, "钢板"), (3, "型材") })
{
    Execute("INSERT SELNETOR_WB19011_CORE.[dbo].[BASEMaterialView] (id, typename) VALUES (@id, @typename)", new SqlParameter("@id", id), new SqlParameter("@typename", typename));
}

// Every row is stamped within today, from 08:00 on, so all of them fall inside the
// today-to-tomorrow window that the reports below query.
DateTime day = DateTime.Today, at = day.AddHours(8);
var resend = new LOGERRORFailSentMessage { url = "equipstatus", requeststr = "{\"equipId\":\"SRM01\",\"status\":1}", createtime = at, updatetime = at };
var business = new LOGERRORFailSentMessage { url = "outstoragecompleted", requeststr = "{\"taskNo\":\"T001\",\"processCardNumber\":\"PC001\"}", createtime = at, updatetime = at, resmsg = "库位已满" };
using (var db = new DbModelLog())
{
    // The alert durations, finishtime minus createtime, are 30, 90 and 45 seconds; SRM01 has two
    // alerts, and code E101 occurs on two machines.
    db.DEVAlerts.AddRange(new[] {
        new DEVAlert { name = "1号堆垛机", equipid = "SRM01", alertcode = "E101", createtime = at, finishtime = at.AddSeconds(30) },
        new DEVAlert { name = "1号堆垛机", equipid = "SRM01", alertcode = "E102", createtime = at.AddHours(1), finishtime = at.AddHours(1).AddSeconds(90) },
        new DEVAlert { name = "2号输送线", equipid = "CNV02", alertcode = "E101", createtime = at.AddHours(2), finishtime = at.AddHours(2).AddSeconds(45) } });
    // There are three inbound rows, for materials 1, 2 and 3, and one outbound row for material 3,
    // so restricting to 入库 leaves the three inbound rows.
    foreach (var (type, material) in new[] { (EInOutStorageType.入库, 1), (EInOutStorageType.入库, 2), (EInOutStorageType.入库, 3), (EInOutStorageType.出库, 3) })
    {
        db.InOutStorageDetails.Add(new InOutStorageDetail { fromplacecode = "IN01", toplacecode = "A-01-01", type = (int)type, materialid = material, createtime = at, updatetime = at });
    }
    db.LOGERRORFailSentMessages.AddRange(new[] { resend, business });
    // SaveChanges fills in the generated ids of resend and business, which the ReSend and
    // PushBusinessException calls below pass on.
    db.SaveChanges();
}

OperationService.GetInstance().Save(new OperationEntity { WbLogType = 1, WbLogDate = DateTime.Now, WbLogacCount = "admin", WbUserName = "管理员", WbLogTxt = "登录" });
using (var db = new DbModelLog())
{
    // The new row is found as the one with the highest wbdatalogid and wrapped in an
    // OperationEntity for printing.
    var saved = new OperationEntity(db.LOGOperations.OrderByDescending(x => x.wbdatalogid).First());
    Console.WriteLine($"Save: LOGOperation #{saved.Id} {saved.WbLogacCount} {saved.WbLogTxt} {saved.WbLogDate:yyyy-MM-dd HH:mm:ss}");
}

bool ok = FailSentMessageService.GetInstance().ReSend(resend.id, out string msg);
using (var db = new DbModelLog())
{
    // A fresh context reads the row as ReSend left it in the database, not as the earlier resend
    // object holds it.
    var row = db.LOGERRORFailSentMessages.Single(x => x.id == resend.id);
    // Calls returns a copy of the recorded requests, and Last throws if none was recorded, so this
    // line expects ReSend to have posted to WIP.
    Console.WriteLine($"ReSend({resend.id}): {ok} \"{msg}\" isok={row.isok} retrytimes={row.retrytimes}; WIP got {wip.Calls.Last().BaseUrl}/{wip.Calls.Last().Interface} {wip.Calls.Last().Body}");
}

ok = FailSentMessageService.GetInstance().PushBusinessException(business.id, out msg);
Console.WriteLine($"PushBusinessException({business.id}): {ok} \"{msg}\"; WIP got {wip.Calls.Last().Interface} {wip.Calls.Last().Body}");

foreach (var a in AlertService.GetInstance().GetAlertByMachine(day, day.AddDays(1)))
{
    Console.WriteLine($"GetAlertByMachine: {a.name} count={a.devalertcount} seconds={a.datediffs}");
}
foreach (var a in AlertService.GetInstance().GetAlertByAlertCode(day, day.AddDays(1)))
{
    Console.WriteLine($"GetAlertByAlertCode: {a.alertcode} count={a.alertcount} seconds={a.datediffs}");
}
foreach (var m in InOutService.GetInstance().GetMaterial(day, day.AddDays(1), (int)EInOutStorageType.入库))
{
    Console.WriteLine($"GetMaterial(入库): {m.materialcode} quantity={m.quantity}");
}

using (var db = new DbModelLog())
{
    var entity = new FailSentMessageEntity(db.LOGERRORFailSentMessages.Single(x => x.id == business.id));
    var back = entity.ToOrm();
    Console.WriteLine($"Entity round trip: {FailSentMessageEntity.GetTableName()} #{entity.Id} {entity.Url} {FailSentMessageEntity.GetColumnName("UpdateTime")}={back.updatetime:yyyy-MM-dd HH:mm:ss} resmsg={back.resmsg}");
}
