using SQLiter;
using UnityHost;
using Xunit;
public class ZzScratch {
  [Fact] public void T() {
    World.Reset(); Avatar a = World.StartGame();
    Map_xinshoucun_Manager.instance.changeScene(2);
    Engine.Wait(0.5f);
    System.Console.WriteLine("DBID " + a.databaseID + " " + a.Cur_scene);
    foreach (var s in SQLiteTT.Instance.qure_all("SELECT * FROM entity_Avatar", 14)) System.Console.Write(s + "|");
    System.Console.WriteLine();
    System.Console.WriteLine("V=" + GetInstance<SQLTableManager>.Instance().GetValue("entity_Avatar", a.databaseID.ToString(), "Cur_scene"));
  }
}
