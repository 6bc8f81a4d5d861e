/*
 * Maps command IDs to prototype command objects, which are registered once in the static
 * constructor. Create hands out a clone, so each caller gets its own command rather than the
 * shared prototype.
 */
using System.Collections.Generic;

public class ScriptCommandFactory
{
	static Dictionary<int, ICommandBase> CommandDictionary;

	static ScriptCommandBase[] CommandTable = 
	{
		new CommandSleep(),
		new CommandViewText(),
		new CommandHideText(),
		new CommandViewTimePlaceText(),
		new CommandShowBustup(),
		new CommandHideBustup(),
		new CommandFadeIn(),
		new CommandFadeOut(),
		new CommandPlaySound(),
		new CommandStopSound(),
		new CommandPlayAnimation(),
		new CommandFlashScreen(),
		new CommandShakeScreen(),
		new CommandCreateCG(),
		new CommandDeleteCG(),
		new CommandShowEmotionalIcon(),
		new CommandHideEmotionalIcon(),
		new CommandFinishAnimation(),		
		new CommandViewFilter(),		
	};


	static ScriptCommandFactory()
	{
		CommandDictionary = new Dictionary<int, ICommandBase>();
		// A duplicate ID makes Add throw. The empty catch swallows it, and table entries after
		// that one stay unregistered.
		try
		{
			foreach (ICommandBase item in CommandTable)
			{
				CommandDictionary.Add(item.ID, item);
			}
		}
		catch
		{
		}
	}

	public static ICommandBase Create(int cmdID)
	{
		// An ID that was never registered throws KeyNotFoundException.
		return CommandDictionary[cmdID].Clone() as ICommandBase;
	}
}
