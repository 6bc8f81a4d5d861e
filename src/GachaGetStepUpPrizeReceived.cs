/*
 * Response model whose ConvertToModel reads nothing from the body, so it exposes no parsed fields.
 */
using System.Collections;

public class GachaGetStepUpPrizeReceived : WWWReceivedBaseModel
{
   protected override void ConvertToModel(IDictionary body)
   {
   }
}
