namespace NoticeStubs
{
    /// <summary>
    /// Stand-in for the WeCom group-webhook send API: checks the webhook key.
    /// </summary>
    public class WeComWebhookStub : WebhookStub
    {
        public WeComWebhookStub(string url, string key)
            : base("WorkWeChat", url, query => new[] { ("key", query["key"] == key, 93000) })
        {
        }
    }
}
