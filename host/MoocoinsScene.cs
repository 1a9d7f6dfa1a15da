// The moocoins scene, built in code: best score and total, the buttons that open each list panel
// (other players to ask or give coins, replies to asks, own asks by state, saved games, invitation
// coins) with its content object and back button, and the row prefabs the script fills.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static Kit;

static partial class Scenes
{
    static void Moocoins()
    {
        moocoins m = Obj("moocoins").Add<moocoins>();
        Transform canvas = Obj("Canvas").transform;
        m.bestscore = Label("BestScore", canvas, "");
        m.totalcoins = Label("TotalCoins", canvas, "");
        m.askshare = ListPanel("AskShare", canvas, "content", "Back", m.back);
        m.waitforreplybt = ListPanel("Replies", canvas, "content1", "BackReply", m.backreply);
        m.partypanel = ListPanel("Games", canvas, "content2", "BackParty", m.backparty);
        m.receivpanel = ListPanel("Received", canvas, "content3", "BackReceived", m.backreceiv);
        m.panelrequest = ListPanel("Requests", canvas, "content4", "BackRequest", m.backrequest);
        m.title = Label("Title", m.panelrequest.transform, "");
        Btn("Board", canvas, "Ask or give coins", m.eltboard);
        Btn("WaitForReply", canvas, "Asked of me", m.waitforreply);
        Btn("Waiting", canvas, "Waiting", () => m.ask("WAITING"));
        Btn("Done", canvas, "Done", () => m.ask("DONE"));
        Btn("Refused", canvas, "Refused", () => m.ask("REFUSE"));
        Btn("GetParty", canvas, "My games", m.getparty);
        Btn("Invitation", canvas, "Invitation coins", m.invitation);
        Btn("BackMenu", canvas, "Menu", m.backmenu);
        m.loader = LoaderObj(canvas);

        GameObject row = Row("EltCoins");
        eltcoins c = row.Add<eltcoins>();
        c.image = Picture("Picture", row.transform).GetComponent<Image>();
        c.name = Label("Name", row.transform, "");
        c.id = Label("Id", row.transform, "", false);
        c.ask = Btn("Ask", row.transform, "Ask", null);
        c.share = Btn("Share", row.transform, "Give", null);
        c.coins = Field("Coins", row.transform, false);
        c.sendask = Btn("SendAsk", row.transform, "Send ask", null, false);
        c.sendshare = Btn("SendShare", row.transform, "Send gift", null, false);
        c.endmessage = Label("EndMessage", row.transform, "", false);
        m.boardelement = row;

        row = Row("EltReply");
        eltreply r = row.Add<eltreply>();
        r.image = Picture("Picture", row.transform).GetComponent<Image>();
        r.name = Label("Name", row.transform, "");
        r.id = Label("Id", row.transform, "", false);
        r.coins = Label("Coins", row.transform, "");
        r.date = Label("Date", row.transform, "");
        r.accept = Btn("Accept", row.transform, "Accept", null);
        r.refuse = Btn("Refuse", row.transform, "Refuse", null);
        m.boardelementreply = row;

        m.boardelementparty = TextRow<eltparty>("EltParty", "score", "coins", "date");
        m.request = TextRow<requestwaiting>("RequestWaiting", "name", "coins", "date");
        m.boardelementreceived = TextRow<reciving>("Reciving", "name", "coins", "date");
    }

    /// <summary>A hidden panel with its list object and back button.</summary>
    static GameObject ListPanel(string name, Transform parent, string content, string back, UnityAction onBack)
    {
        GameObject panel = Obj(name, parent, false);
        Obj(content, panel.transform);
        Btn(back, panel.transform, "Back", onBack);
        return panel;
    }

    static GameObject Row(string name) { return Engine.MakeAsset(Obj(name)); }

    /// <summary>A row prefab whose script holds only texts, one child Text each.</summary>
    static GameObject TextRow<T>(string name, params string[] fields) where T : Component
    {
        GameObject row = Row(name);
        T script = row.Add<T>();
        foreach (string f in fields) script.Set(f, Label(char.ToUpper(f[0]) + f.Substring(1), row.transform, ""));
        return row;
    }
}
