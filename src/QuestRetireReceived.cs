/*
 * Response model whose ConvertToModel is empty, so the retire reply yields no parsed data.
 */
using System.Collections;

public class QuestRetireReceived : WWWReceivedBaseModel
{
    protected override void ConvertToModel(IDictionary body)
    {
    }
}
