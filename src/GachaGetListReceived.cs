/*
 * Parses the gacha list reply: ConvertToModel passes the body to three converters, giving normal
 * gacha masters, step-up gacha masters and the user's step managers, each exposed as an array
 * through a read-only property.
 */
using System.Collections;

public class GachaGetListReceived : WWWReceivedBaseModel
{
    	private GachaMasters[] gacha_machine_array;
	private StepUpGachaMasters[] step_up_gacha_machine_array;
	private CUserGachaStepManagers[] user_gacha_step_managers;

	public GachaMasters[] GachaMachineArray{
		get { return gacha_machine_array; }
	}

	public StepUpGachaMasters[] StepUpGachaMasterArray {
	   get  { return step_up_gacha_machine_array; }
	}
	
	public CUserGachaStepManagers[] UserGachaStepManager {
	   get  { return user_gacha_step_managers; }
	}

	protected override void ConvertToModel(IDictionary body)
	{
		gacha_machine_array = GachaMasters.ConvertToModel(body);
		step_up_gacha_machine_array = StepUpGachaMasters.ConvertToModel(body);
		user_gacha_step_managers = CUserGachaStepManagers.ConvertToModel(body);

	}
}
