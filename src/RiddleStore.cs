/*
 * Holds the fixed list of riddles, each pairing an answer key with riddle text, and exposes the
 * component through a static instance set in Awake. The answer key is also the stem of the
 * resource names. Each riddle loads its audio clip and outline sprite from Resources on first
 * access and caches them. RiddlesLevel reads the whole array in its Start, so this store's Awake
 * must have run before then.
 */
using UnityEngine;

public class RiddleStore : MonoBehaviour {
	public class Riddle {
		public string answer;
		public string riddleText;

		private AudioClip _audioClip;
		public AudioClip audioClip {
			get {
				// For the tiger riddle this loads RiddleSounds/tiger_r; a missing asset stays null
				// and is looked up again on the next access.
				if (_audioClip == null) {
					_audioClip = Resources.Load<AudioClip> (string.Concat ("RiddleSounds/", answer, "_r"));
				}
				return _audioClip;
			}
		}

		private Sprite _outline;
		public Sprite outline {
			get {
				if (_outline == null) {
					// Same lazy pattern with the Outline/ folder and an _o suffix, e.g.
					// Outline/polar bear_o, so answers containing spaces need asset names with the
					// same space.
					_outline = Resources.Load<Sprite> (string.Concat ("Outline/", answer, "_o"));
				}
				return _outline;
			}
		}

		public Riddle(string a, string r) {
			this.answer = a;
			this.riddleText = r;
		}
	}

	/// <summary>
	/// Assigned in Awake, so the most recently woken RiddleStore is the one returned.
	/// </summary>
	public static RiddleStore instance = null;
	private void Awake() {
		instance = this;
	}

	/// <summary>
	/// Each answer must match the name that CheckAnswer receives, which is a tracked target
	/// object's name, as well as the resource file stems used above.
	/// </summary>
	public Riddle[] riddles = new Riddle[] {
		new Riddle("tiger", "像猫不是猫，身穿花皮袄。\n王字头上写，凶猛脾气暴。"),
		new Riddle("elephant", "鼻子粗又长，四腿像树桩。\n耳朵圆又大，身体似堵墙。"),
		new Riddle("wolf", "体型象狗样，喜欢山里藏，\n耳小尾巴大，常把人畜伤。"),
		new Riddle("cat", "八字须，往上翘，\n走路轻轻捉老鼠，\n说话好像哇哇叫。"),
		new Riddle("dog", "听声汪汪叫，喜欢尾巴摇。\n夜晚睡门口，骨头嘴里咬。"),
		new Riddle("cow", "身子粗壮头长角，大人小孩都爱它。\n给人奶汁它吃草，浑身上下净是宝。"),
		new Riddle("horse", "四条腿，喜欢跑；脸儿长，只吃草；\n能拉马车身体壮，站着睡觉真奇妙。"),
		new Riddle("pig", "耳朵大，尾巴小。\n顿顿吃饲料，天天睡大觉。"),
		new Riddle("sheep", "一身卷卷细毛，吃的青青野草，\n过了数九寒冬，无私献出白毛。"),
		new Riddle("deer", "身穿黄衣袍，头上顶双角，\n翻山又越岭，全身都是宝。"),
		new Riddle("zebra", "虽说是马生得奇，身穿一件条纹衣，\n性情温顺耳朵灵，非洲草原是它家。"),
		new Riddle("crocodile", "血盆大口露尖牙，浑身布满硬盔甲；\n长尾短腿就是它，恐怖神态把人吓。"),
		new Riddle("hippo", "叫马不是马，有张大嘴巴。\n经常在水里，样子挺可怕。"),
		new Riddle("polar bear", "生在最北方，浑身披素装。\n嗅觉很灵敏，赛跑是健将。"),
		new Riddle("snake", "身体细长嘴有毒，草丛爬进又爬出，\n曲曲弯弯走得快，画它千万莫添足。"),
		new Riddle("camel", "头像绵羊颈似鹅，不是牛马不是骡，\n戈壁滩上万里行，能耐渴来能忍饿。"),
		new Riddle("frog", "绿衣小英雄，田里捉害虫。\n冬天它休息，夏天勤劳动。"),
		new Riddle("lion", "此物老家在非洲，力大气壮赛过牛，\n张开大嘴一声吼，吓得百兽都发抖。"),
		new Riddle("eagle", "身披羽毛衣，飞在半空里，\n嘴巴像钩子，常常抓小鸡。"),
		new Riddle("owl", "远看像只猫，近看是只鸟，\n天天上夜班，抓鼠本领高。"),
		new Riddle("seagull", "海上有种鸟，爱跟船儿跑。\n寻找海中鱼，从不怕风暴。"),
		new Riddle("bat", "小老鼠，真稀奇，两只翅膀像层皮，\n白天躲在屋檐下，夜晚出来吃东西。"),
		new Riddle("parrot", "头戴红帽子，身披五彩衣，\n从来不唱戏，喜欢吊嗓子。"),
		new Riddle("rooster", "一朵红花头上戴，一件花衣身上盖。\n天还没亮就起床，唱得太阳升起来。"),
		new Riddle("duck", "嘴象小铲子，脚象小扇子。\n走路左右摆，不是摆架子。"),
		new Riddle("dolphin", "水族馆，大明星，跳圈顶球样样行。\n温顺聪明又可爱，小朋友们夸它灵。"),
		new Riddle("whale", "叫鱼不是鱼，终生海里居。\n远看象喷泉，近看似岛屿。"),
		new Riddle("squid", "身上雪雪白，肚里墨墨黑，\n从不偷东西，却说它是贼。"),
		new Riddle("shark", "小小的眼睛，大大的嘴巴，\n排排利齿像钢叉，海里称王又称霸。"),
		new Riddle("sea horse", "说马不像马，路上没有它。\n若想找到它，要到海中抓。"),
		new Riddle("crab", "手拿大剪刀，身穿铁甲袍。\n有人来惹我，吃我两剪刀。"),
		new Riddle("ant", "排队地上跑，身体细又小，\n做事最勤劳，纪律第一好。"),
		new Riddle("spider", "一个英雄汉，设下天罗网，\n整天打埋伏，专捉飞来将。"),
		new Riddle("scorpion", "扁扁身体本领强，尾巴钩子毒液藏，\n蜘蛛昆虫盘中餐，可当药材保健康。"),
		new Riddle("mantis", "头戴绿帽，身穿绿袍，\n腰细肚大，手拿双刀。"),
		new Riddle("ladybug", "身上穿花衣，花朵数为七。\n棉花地里忙，灭蚜挺积极。"),
		new Riddle("bus", "四眼象铜铃，四脚圆滚滚，\n腰间有嘴巴，专吃过路人。"),
		new Riddle("fire truck", "背负铁柜带水泵，身穿红袍响叮当，\n警报拉响快如飞，一马当先上火场。"),
		new Riddle("taxi", "嘀嘀嘀，上马路。\n红灯停，绿灯行，\n行行停停拉客人。"),
		new Riddle("hot air balloon", "身体胖乎乎，皮肤颜色好。\n肚子充满气，想往天上跑。"),
		new Riddle("helicopter", "肚子大，尾巴小，垂直起飞多轻巧。\n背上生个大翅膀，起落不必用跑道。"),
		new Riddle("rocket", "粗看像个大炮弹，尾巴呼呼冒气焰，\n个子大来脑袋尖，能把卫星送上天。"),
		new Riddle("robot", "名字叫人不是人，不吃不喝手脚勤，\n能开机器会下棋，听话干活负责任。")
	};
}
