// Stand-in for the Unity player: what a player sees of a battle, printed from the host side (the game
// draws it): the board's stones by the names of their cells ("Drop_<lane>-<n>", a lane across the board),
// the enemies with their HP, the player's HP, the wave, and as they happen the chain being drawn, the
// damage dealt and taken, the waves and the phases.
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using UnityEngine;

namespace PlayerStandIn
{
	public class BattleView
	{
		const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
		readonly Dictionary<int, int> enemyHp = new Dictionary<int, int>();
		int playerHp = -1, wave = -1, chain;
		StageGameController game;
		string phase;

		static StageGameController Game()
		{
			StageGameController[] g = Object.FindObjectsOfType<StageGameController>();
			return g.Length > 0 ? g[0] : null;
		}

		static List<WavEnemyManager.EnemyStatus> Enemies()
		{
			WavEnemyManager m = AbstractManager<WavEnemyManager>.GetInstance();
			return m == null ? new List<WavEnemyManager.EnemyStatus>() : (List<WavEnemyManager.EnemyStatus>)typeof(WavEnemyManager).GetProperty("Enemies", Any).GetValue(m);
		}

		static string Cell(int li, int la) { return "Drop_" + (la + 1) + "-" + (7 - li); }

		static string Stone(StageDropsObject s)
		{
			string c = s.thisColor.ToString();
			return s.crntType == DropFactory.StoneType.Normal ? c : c + "/" + s.crntType;
		}

		/// <summary>The battle as it stands, or null outside one.</summary>
		public static string Describe()
		{
			StageGameController g = Game();
			StagePlayerManager p = AbstractManager<StagePlayerManager>.GetInstance();
			if (g == null || p == null) return null;
			StringBuilder b = new StringBuilder();
			QuestInfo q = (QuestInfo)typeof(StageGameController).GetField("PlayStageInfo", Any).GetValue(g);
			int all = q == null ? 0 : q.AllWave;
			b.Append("battle wave ").Append(System.Math.Min(g.NowWave + 1, all)).Append('/').Append(all).Append(", phase ").Append(g.GamePhaseType)
				.Append(", player HP ").Append(p.GetHP()).Append('/').Append(p.GetMaxHP()).AppendLine();
			foreach (WavEnemyManager.EnemyStatus e in Enemies())
				if (e.sStatus != null && e.sStatus.NowHP > 0)
					b.Append("enemy ").Append(e.sStatus.EnemyID).Append(" at ").Append(Cell(e.Li, e.La)).Append(" HP ").Append(e.sStatus.NowHP).Append('/').Append(e.MaxHP).AppendLine();
			StageDropManager d = AbstractManager<StageDropManager>.GetInstance();
			if (d == null) return b.ToString();
			// The board's lines stand side by side; a line's stones fall towards its last lane.
			for (int la = 0; la < 6; la++)
			{
				for (int li = 0; li < 7; li++)
				{
					if (la >= 6 - li % 2) { b.Append(' ', 20); continue; }
					int id = d.FindStone(li, la);
					b.Append((Cell(li, la) + "=" + (id < 0 ? "-" : Stone(d.GetDropStatus(id)))).PadRight(20));
				}
				b.AppendLine();
			}
			return b.ToString();
		}

		/// <summary>What changed since the last call: the chain drawn, HP, wave and phase.</summary>
		public string Changes()
		{
			StageGameController g = Game();
			StagePlayerManager p = AbstractManager<StagePlayerManager>.GetInstance();
			if (g == null || p == null) { wave = -1; return null; }
			// A new battle starts the printout afresh.
			if (g != game) { game = g; wave = playerHp = -1; chain = 0; phase = null; enemyHp.Clear(); }
			StringBuilder b = new StringBuilder();
			StageAttackController a = g.GetComponent<StageAttackController>();
			List<TouchColliderInfo> touches = a == null ? null : (List<TouchColliderInfo>)typeof(StageAttackController).GetField("TouchList", Any).GetValue(a);
			if (touches != null && touches.Count != chain)
			{
				chain = touches.Count;
				if (chain > 0)
				{
					b.Append("chain");
					foreach (TouchColliderInfo t in touches) b.Append(' ').Append(Cell(t.Line, t.Lane)).Append(t.TouchType == 0 ? "(" + t.Color + ")" : "(enemy)");
					b.AppendLine();
				}
			}
			if (g.NowWave != wave && wave < 1000)
			{
				wave = g.NowWave;
				QuestInfo q = (QuestInfo)typeof(StageGameController).GetField("PlayStageInfo", Any).GetValue(g);
				b.AppendLine(q != null && wave >= q.AllWave ? "stage cleared" : "wave " + (wave + 1));
				if (q != null && wave >= q.AllWave) wave = 1000;
			}
			if (g.GamePhaseType.ToString() != phase) { phase = g.GamePhaseType.ToString(); b.Append("phase ").AppendLine(phase); }
			foreach (WavEnemyManager.EnemyStatus e in Enemies())
			{
				if (e.sStatus == null) continue;
				int id = e.sStatus.EnemyID, hp = e.sStatus.NowHP, was;
				if (enemyHp.TryGetValue(id, out was) && was != hp)
					b.Append("enemy ").Append(id).Append(" HP ").Append(was).Append(" -> ").Append(hp).Append(" (").Append(hp - was).Append(hp <= 0 ? ", down)" : ")").AppendLine();
				enemyHp[id] = hp;
			}
			if (p.GetHP() != playerHp)
			{
				if (playerHp >= 0) b.Append("player HP ").Append(playerHp).Append(" -> ").Append(p.GetHP()).AppendLine();
				playerHp = p.GetHP();
			}
			return b.Length == 0 ? null : b.ToString();
		}
	}
}
