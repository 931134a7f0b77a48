/// <summary>
/// The settings record as the server and TxtData/DefaultWWWText send it: {"data":{...}}.
/// </summary>
public class MSG
{
    public MSGSub data;
}
