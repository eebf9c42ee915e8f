/*
 * Runs a branching story game on a fixed-step loop. Update handles input and Draw renders, both
 * chosen by the current state value. Every state change goes through FadeTo: the FadeScreen call
 * inside Draw fades to black, switches state and runs that state's init routine at full black,
 * then fades back in. During play, a section number indexes Stat for its images and Flow for its
 * branch targets. Play_Nav waits, plays the section's voice cue, steps through its images, then
 * offers a prompt, a two-way choice or a button-mash minigame, and Text_Move or Minigame_Move
 * moves to the next section. Wrong choices and lost minigames raise a meter by thirds, one
 * stick-and-button gesture lowers it, and a full meter ends the run; message boxes raised through
 * Error_Call suspend all state logic until they close.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.GamerServices;
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework.Storage;
using System.Xml.Serialization;
using System.IO;
using System.Threading;

namespace Cooties_Patient_Zero
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;

        /// <summary>
        /// Asks for a 1280x720 back buffer, which every fixed coordinate below assumes: 640,360 is
        /// the centre and most layout stays inside 128 to 1152 across and 72 to 648 down. The gamer
        /// services component is registered here so the Guide and SignedInGamers calls used
        /// throughout work.
        /// </summary>
        public Game1() {
            graphics = new GraphicsDeviceManager(this);
            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferredBackBufferHeight = 720;
            Content.RootDirectory = "Content";
            Components.Add(new GamerServicesComponent(this));
        }

              /// <summary>
              /// Pad state for Primary_Pad in this frame and the one before. A press counts only
              /// when Control reads Pressed and Old_Control reads Released. Update copies Control
              /// into Old_Control after all other logic, so a held button fires once and not on
              /// every frame.
              /// </summary>
              GamePadState Control;
              GamePadState Old_Control;

#region INITS

              /// <summary>
              /// The screen being updated and drawn. It starts at Load, so the first frames draw
              /// the upsell image while Load counts down. TargetState is where the running fade
              /// will land; FadeScreen copies it into State at full black.
              /// </summary>
              state State = state.Load;
              state TargetState;

              SpriteFont Font;
              SpriteFont Font2;

              /// <summary>
              /// Sixty cover slots for the carousel, filled by MIROVIA_Init from numbered assets.
              /// MIROVIA.Image indexes both this array and Titles, so the two must have the same
              /// length.
              /// </summary>
              Texture2D[] image_covers = new Texture2D[60];

              /// <summary>
              /// Holds one pending message-box request. Error_Call fills it, and Error_Show opens
              /// the Guide dialog and reads its result over later frames.
              /// </summary>
              error Error = new error();
              mirovia MIROVIA = new mirovia();
              /// <summary>
              /// Captions drawn above the carousel, one per cover slot in the same order. Its sixty
              /// entries match image_covers, so the carousel index is valid for both arrays.
              /// </summary>
              string[] Titles = new string[] {
                  /* 00 */ "A Killer's Dream", "Crisis Nuclear Holocaust", "Mirror", "Advanced Rock Paper Scissors", "Arrow Run", "Bed Time Nursery Rhymes", "Blow", "Cassie's Corner", "Cassie's Animal Sounds", "Cassie's Christmas Magic",
                  /* 10 */ "Head Shot", "Head Shot 2", "Head Shot Z", "Head Shot God", "The Drinking Game", "The Headsman", "Wacky Water Fun", "War: The Card Game Advanced", "Who Did I Date Last Night?", "Reef Rave",
                  /* 20 */ "Hotel Danger", "Boom Chick Chick", "Mind Warp", "Murder On Snake Road", "Asylum", "Hockey Fights", "Toad Man's Bizarre Quest", "Catch Me If You Can", "Johnny's Minefield", "Johnny's Skydiving Lessons",
                  /* 30 */ "Ranger", "Try Not To Fart", "RAID", "So Many Girls So Little Time", "Game 35", "Outbreak On Uranus", "Shooting Models", "Fortune Cookies In Bed", "Office Affairs", "LOAD",
                  /* 40 */ "Lazy Gamer", "Why Did I Buy This?", "Drop Zone", "Shoot or Date", "Virtual Money Plant", "Hide and Scare", "Fatal Seduction", "The Jump Hero", "No Luca No", "The Secret To The Perfect Pickup Line",
                  /* 50 */ "Who's the Daddy?", "Who's the Daddy? 2", "Bloody Mary", "Homeless", "Don't Be Nervous Talking To Girls", "Sins of the Flesh", "One Finger Death Punch", "Learn To Eat", "The Heckler", "Cooties: Patient Zero"
              };
              /// <summary>
              /// Lines of the scrolling awards screen, drawn 28 pixels apart in array order. Each
              /// element is drawn as a single line, so longer entries are split across consecutive
              /// elements. Empty strings leave a blank row between entries.
              /// </summary>
              string[] Comments = new string[] {
                  "Bloody Mary sucked.", "", "That's why they're Brass Penny, they weren't good enough for gold.", "", "Can't you read your own list here?  No one likes you.", "", "You guys get your kicks making pathetic 'games' while hurting the reputation of XBLIG, driving away",
                  "potential customers, and making indie developers leave the service.  You've gotten away with it for far", "too long.  Biggest trolls on the internet.  Your memberships should be banned.", "", "Toadman is the most depressing game ever on multiple levels.", "", "Damn you Brass Penny Studio. I hate you so much.", "", "Unfortunately, Brass Penny Studio often choose to make garbage games in an effort to (I assume this is",
                  "their master plan) fund more dedicated efforts.", "", "Why do you have an awards and accolades section when you haven't won anything?", "", "I would like to think we're all adults here, but that's probably giving Brass Penny Studio too much credit.",
                  "They make titles with attention-grabbing names and “mature” themes and it lures people in, at least for", "a demo. Once they see the shoddy graphics and horrible gameplay, or that the “adult games” have",
                  "dialog that sounds like a recess time conversation among third graders, they not only quit the game, but", "they leave the entire channel.", "", "Homeless was like a crappy student film.", "", "I would say your awards and accolades section is your worst idea, but your game Why Did I Guy This was",
                  "your worst idea ever.", "", "Why do you torture us with your games that aren't funny?  You're not funny.", "", "Screw you and your garbage games!",
                  "", "Cassie's Animal Sounds is the worst game I've ever played.", "", "Why instead of making so many games take your time develop a good decent idea and make one good", "full game with all your talent.  Make it something you enjoy and love.  Make it with awesome", "graphics fun gameplay.  Make a detective game a third person or something.  Think of something cool.", "", "I'm going to do whatever I can to stop you because evil like you must be destroyed.",
                  "", "Why does this company even exist...? *face palm*", "", "They want you to be curious and download, then pay for it. They're an entire company of TROLLS!", "", "I look forward to 'No, Luca, quit farting on girls!' In which you play as an attractive but secretly gay man", "who has to ward off girls by squeezing farts out of his cat.", "", "Anything by Brass Penny Studio should be lumped into the 'avoid' category. This is important, because",
                  "they have a lot of 'games' up in there.", "", "I have so many bones to pick with this game.  Giggity", "", "I blame Brass Penny Studio for the overall state of XBLIG and the poor sales of every hard-working",
                  "developer who put all their effort into making a good game.", "", "When will you learn that you'll never be funny?", "", "Brass Penny Studio is ruining indie games with shovel-ware and Apps, that their 'games' have no use",
                  "outside of novelty.", "", "I wish indie games had a dictator who could just fail all of Brass Penny Studio for not meeting my own", "personal standards.", "", "When will I see a sequel to Murder on Snake Road?  It's the worst game ever made.",
                  "", "This list is exactly why Brass Penny Studio won't win any REAL awards or accolades.", "", "We all must STOP talking about these spammers.  Any attention, even bad, help them to survive.  So", "let's talk only of the good games, or at least the ones who can really be called as 'games'.",
                  "", "I'm like a hero of indie games and I will spend all my time making your life difficult because I personally", "don't like you guys at Brass Penny Studio.", "", "Don't like you guys at Brass Penny Studio.", "", "Sad part is that Brass Penny Studio pride themselves on bad indie games. And because people buy their", "games because they are bad, they continue to make more bad games.", "", "Brass Penny Studio is taking a break from trying to figure out who fornicated with whom and wants you", "to start smashing faces with One Finger Death Punch.", "", "For a dollar you would expect a less than perfect video game, but 'No Luca No' isn't even worth",
                  "anything! All you do is use your right thumb-stick to push a cat away from cereal, and that's all. The", "game is very repetitive, very boring and very very awful.  Don't waste any money on this garbage.", "", "They put out crappy games as often as they can, with a few spurts of half decent games. One of their", "games is literally called 'Virtual money plant'.", "", "Wow, Brass Penny Studio is just a joke.", "", "My god, the game I made in grade 10 computers using Turing was better than this!", "", "I made the same mistake of painting the Xbox Live Indie Game scene with the broad brush", "from developers like Brass Penny Studio.", "", "These guys at Brass Penny say they have no experience in making games after releasing 30. Very funny",
                  "but one day, they'll need to find another excuse.", "", "This game was horrible.", "", "The world will end if Brass Penny ever wins a real award.", "", "A drinking game?  I don't even think booze would save this one.", "", "I wasted a dollar on this.  I must be crazy.", "", "I review games, but I'll never review a Brass Penny Studio game because it's a waste of time.", "", "What the hell is wrong with you? Are you guys that self-centered that you don't care who",
                  "you hurt as long as you have your laughs?", "", "Do you think this awards and accolades section will make me like you more?  No, I hate you more.", "", "I think your games are complete rubbish, don't tell anyone I said that though.", "", "I feel bad for anyone who wasted their time downloading this demo.", "", "I spend my time failing Brass Penny's games in peer review because I'm making the world a better place.",
                  "Like a super hero.", "", "I've played a few of your games, and found them all to be unmitigated pieces of garbage.", "", "You will never win an award, that's the real funny part about all this.", "", "Brass Penny Studio are scam artists.", "", "This section just shows us how childish you real are.  It's amazing that a 10 year old can even make a",
                  "game.  Bravo!", "", "You guys act like kids, spam the marketplace with stuff you know to be worthless or intentionally", "unentertaining, and worst of all, drown out other people's hard work just for laughs.  Shame on you.", ""
              };

              Texture2D image_title;

              Texture2D image_box;
              Texture2D image_mirovia_bar;
              Texture2D image_mirovia_back;
              Texture2D image_mirovia_arrow;
              Texture2D image_mirovia_controls;
              Texture2D image_mirovia_logo;
              Texture2D image_mirovia_coin;

              Texture2D image_control_a;
              Texture2D image_control_b;
              Texture2D image_control_back;
              Texture2D image_control_left_stick;

              Texture2D image_menu_pointer;

              Texture2D videoTexture;
              Texture2D image_volume0;
              Texture2D image_volume1;
              Texture2D image_video_title;

              Texture2D image_upsell;

              /// <summary>
              /// Latched when the menu is left with Back or B. This keeps the same held Back from
              /// reaching the exit check on the press-start screen. Title_Nav clears it only once
              /// no pad of the four holds Back.
              /// </summary>
              bool Back_Pressed;

              /// <summary>
              /// Set by Check_Trial_Mode the first time the game is found out of trial mode, so
              /// that handling runs once.
              /// </summary>
              bool I_Bought_The_Game;

              /// <summary>
              /// True on the press-start screen, before any pad has claimed the session. While it
              /// is true, Title_Nav polls all four pads and Check_Profile does nothing.
              /// </summary>
              bool Press_Start = true;
              bool Pause;
              bool Guide_Paused;
              /// <summary>
              /// Number of Load calls that pass before the blocking content load starts. Draw runs
              /// between these updates, so the upsell image from LoadContent is on screen first.
              /// </summary>
              int Load_Wait = 3;
              /// <summary>
              /// Zero-based index of the pad that pressed Start. It is cast to PlayerIndex for
              /// input, Guide and profile calls, and shown plus one in message titles.
              /// </summary>
              int Primary_Pad;
              /// <summary>
              /// Fade counts Draw calls toward Fade_Target, and FadeTo sets the target to
              /// Fade_Speed. With 15, a transition is 15 frames of darkening and 15 of brightening,
              /// and the state switch happens at the darkest frame.
              /// </summary>
              int Fade;
              int Fade_Target;
              int Fade_Speed = 15;
              /// <summary>
              /// Frames spent on the splash screen. Splash_Nav plays the sting on the first and
              /// fades out on the 120th.
              /// </summary>
              int Splash_Counter;
              int Menu_Selection;
              /// <summary>
              /// Counts 0 to 30 and wraps. The PAUSE and BUY GAME captions are drawn only while it
              /// is under 15, which makes them blink.
              /// </summary>
              int Pause_Counter;
              /// <summary>
              /// Phase passed to Math.Sin for the pulsing PRESS START text and the bobbing menu
              /// pointer. Title_Nav grows it by 0.1 per frame.
              /// </summary>
              float Pulse;

              /// <summary>
              /// Rotation in degrees of the spinning coin art. Update adds one per frame while on
              /// Splash or MIROVIA and wraps it at 360.
              /// </summary>
              float Coin;
              /// <summary>
              /// Scroll offset of the awards text. It is zero at the top and goes negative as the
              /// text moves up; Awards_Nav clamps it.
              /// </summary>
              float Award_Y;

              /// <summary>
              /// Menu_Move chooses actions by comparing these strings, so renaming an entry here
              /// drops its action. The last entry is listed and reachable only in trial mode,
              /// because Menu_Draw and the wrap rules stop one short otherwise.
              /// </summary>
              string[] Menu_Items = new string[] { "Play", "Music", "See ALL our Games!", "Awards and Accolades", "Unlock Full Game" };

              Microsoft.Xna.Framework.Media.Video video;
              /// <summary>
              /// Plays the pause-screen video. Its Volume is toggled by A while paused, and
              /// Play_Draw picks the volume icon by testing it for exactly 0.
              /// </summary>
              VideoPlayer player = new VideoPlayer();
#endregion

#region SETTINGS

              /// <summary>
              /// Mirrors the volume of the Music audio category, which the Music menu item sets to
              /// 0 or 1, and picks the (on) or (off) label in Menu_Draw.
              /// </summary>
              bool Music_Is_On = true;

#endregion

              /// <summary>
              /// Gates the whole save system. While it is false, Check_Profile returns at once,
              /// Title_Nav marks data as loaded when Start is pressed, and Draw shows neither the
              /// SAVING nor the LOADING bar.
              /// </summary>
              bool Uses_Data = false;
#region DATA

              /// <summary>
              /// Set once the help screen's intro song passes 25 seconds, so the meter slides in a
              /// single time. Init_Title clears it.
              /// </summary>
              bool Show_Cooties_Bar;
              /// <summary>
              /// Set by the hit that fills the meter. Play_Nav waits for that hit's voice cue to
              /// finish, then fades to the title.
              /// </summary>
              bool Lose;
              /// <summary>
              /// Allows one successful shot per run. Once it is set, Shot_Listen ignores the
              /// gesture and later hits no longer bring the syringe on screen.
              /// </summary>
              bool Taken_Shot;
              /// <summary>
              /// Frames to wait on the help screen before the intro song starts; Init_Title sets it
              /// to 20.
              /// </summary>
              int Intro_Wait;
              /// <summary>
              /// Cycles 0 to 5 in Play_Nav. Shot_Draw shows the finished-combo text only while it
              /// is under 3, giving three frames on and three off.
              /// </summary>
              int Flash;
              /// <summary>
              /// Meter fill from 0 to 1 as drawn. Game logic moves only Cooties_Target, in thirds,
              /// and Play_Nav eases this value a tenth of the gap per frame. For example, after a
              /// hit from 0 to one third, it passes the 0.1 used by the shot checks on the fourth
              /// frame.
              /// </summary>
              float Cooties;
              float Cooties_Target;
              /// <summary>
              /// Horizontal position of the meter: 128 when shown and -102 when parked off screen
              /// to the left. Update eases it a fifth of the gap every frame in every state, so it
              /// can slide during fades.
              /// </summary>
              float Bar_X;
              float Bar_X_Target;
              /// <summary>
              /// Horizontal position of the syringe icon: 1152 minus its width when offered and
              /// 1280 when parked off the right edge. Play_Nav eases it a fifth of the gap per
              /// frame.
              /// </summary>
              float Shot_X;
              float Shot_X_Target;
              /// <summary>
              /// Random offset of up to 5 pixels each way, added to the current screen image while
              /// Shake_Counter runs.
              /// </summary>
              Vector2 Shake;

              /// <summary>
              /// Text, Section and Minigame are rebuilt by Init_Level for each run. Doctor and Shot
              /// start built so the first run can read them before anything replaces them.
              /// </summary>
              text Text;
              section Section;
              minigame Minigame;
              rainbow Rainbow;
              doctor Doctor = new doctor();
              shot Shot = new shot();

              /// <summary>
              /// Story images in 106 slots. Load fills them from 1 upward and leaves slot 0 empty,
              /// so every image index in Stat must lie between 1 and 105.
              /// </summary>
              Texture2D[] image_screen = new Texture2D[106];
              /// <summary>
              /// Ten background strips. Back_Init lays them end to end and Back_Move scrolls them
              /// in a loop.
              /// </summary>
              Texture2D[] image_back = new Texture2D[10];

              Texture2D image_doctor_background;
              Texture2D image_doctor;
              Texture2D image_text_bar;
              Texture2D image_hand;
              Texture2D image_point;
              Texture2D image_target;
              Texture2D image_big_a;

              Texture2D image_bar_top;
              Texture2D image_mouth;
              Texture2D image_bar_bottom;
              Texture2D image_divider;
              Texture2D image_seringe;
              Texture2D image_frame;

              Texture2D image_skip;

              /// <summary>
              /// One row per section number. The first value times 60 is split evenly into one
              /// interval per image that follows, and the remaining values are image_screen indices
              /// shown in order. Every image but the last is held for one interval; the last stays
              /// until the voice cue and prompt finish. Row 1, for example, gives 82 × 60 / 4 =
              /// 1230 frames per image. Row 59 holds a single -1 and no images, because
              /// Fade_Screens and Play_Draw test for 59 and draw the doctor backdrop instead.
              /// </summary>
              List<List<int>> Stat = new List<List<int>>() {
                {new List<int>() {0}},
                {new List<int>() {82,1,2,3,4}},
                {new List<int>() {35,5,6,7}},
                {new List<int>() {39,8,9,10,11}},
                {new List<int>() {16,12,13}},
                {new List<int>() {12,14,15}},
                {new List<int>() {12,16,17}},
                {new List<int>() {15,18,19}},
                {new List<int>() {10,20,21}},
                {new List<int>() {4,22}},
                {new List<int>() {34,23,24}},
                {new List<int>() {17,25,26}},
                {new List<int>() {20,27,28}},
                {new List<int>() {10,29,30}},
                {new List<int>() {8,31}},
                {new List<int>() {5,32}},
                {new List<int>() {19,33,34}},
                {new List<int>() {8,35}},
                {new List<int>() {11,36}},
                {new List<int>() {17,37,38,39}},
                {new List<int>() {4,40}},
                {new List<int>() {8,41}},
                {new List<int>() {13,42,43}},
                {new List<int>() {9,44}},
                {new List<int>() {13,45,46}},
                {new List<int>() {13,47,48,49}},
                {new List<int>() {6,50}},
                {new List<int>() {7,51}},
                {new List<int>() {31,52,53,54,55}},
                {new List<int>() {9,56}},
                {new List<int>() {3,57}},
                {new List<int>() {8,58,59}},
                {new List<int>() {3,60}},
                {new List<int>() {3,61}},
                {new List<int>() {6,62}},
                {new List<int>() {5,63}},
                {new List<int>() {3,64}},
                {new List<int>() {11,65,66}},
                {new List<int>() {4,67}},
                {new List<int>() {4,68}},
                {new List<int>() {3,69}},
                {new List<int>() {29,70,71,72,73}},
                {new List<int>() {4,74}},
                {new List<int>() {8,75}},
                {new List<int>() {27,76,77,78}},
                {new List<int>() {3,79}},
                {new List<int>() {6,80}},
                {new List<int>() {29,81,82,83,84}},
                {new List<int>() {5,85}},
                {new List<int>() {3,86}},
                {new List<int>() {10,87,88}},
                {new List<int>() {7,87,89}},
                {new List<int>() {3,90}},
                {new List<int>() {1,91}},
                {new List<int>() {21,92,93,94}},
                {new List<int>() {5,95}},
                {new List<int>() {6,96}},
                {new List<int>() {18,97,98,99}},
                {new List<int>() {20,100,101,102}},
                {new List<int>(){-1}},
                {new List<int>() {17,103,104,105}}
              };
              /// <summary>
              /// One entry per section 0 to 59, indexed by section number, where From_To[0] repeats
              /// that index. From_To[1] is where A or a won minigame leads, and From_To[2] is where
              /// B or a lost minigame leads. Entries with only two values give a Continue prompt,
              /// an Option_A of BATTLE starts the minigame, and a true flag means entering that
              /// section costs a third of the meter. Section 60 has no entry, so every reader
              /// checks for 60 before indexing.
              /// </summary>
              List<flow> Flow = new List<flow>() {new flow(new List<int>() {0}), new flow(new List<int>() {1,2}), new flow(new List<int>() {2,3}), new flow(new List<int>() {3,4}), new flow(new List<int>() {4,5,6}, "Actually I'd prefer if you didn't, thanks.", "Sure, have a seat."), new flow(new List<int>() {5,7}), new flow(new List<int>() {6,7}, true), new flow(new List<int>() {7,8,9}, "Umm... ok, let's shake hands. Sure. No problem at all.", "I'm sorry but I can't shake your hand, for some reason."), new flow(new List<int>() {8,10}, true), new flow(new List<int>() {9,10}), new flow(new List<int>() {10,11,12}, "So you know nothing about an inheritance?", "The name Warren Johnson doesn't ring a bell?"), new flow(new List<int>() {11,13}), new flow(new List<int>() {12,13}), new flow(new List<int>() {13,14,15}, "BATTLE"), new flow(new List<int>() {14,16}), new flow(new List<int>() {15,16}, true), new flow(new List<int>() {16,17,18}, "Actually I don't really care.", "Well yeah. It is eleven in the morning on a Monday."), new flow(new List<int>() {17,19}, true), new flow(new List<int>() {18,19}), new flow(new List<int>() {19,20,21}, "BATTLE"), new flow(new List<int>() {20,22}), new flow(new List<int>() {21,22}), new flow(new List<int>() {22,23,24}, "I like to get high.", "I play video games like ten hours a day."), new flow(new List<int>() {23,25}), new flow(new List<int>() {24,25}), new flow(new List<int>() {25,26,27}, "BATTLE"), new flow(new List<int>() {26,28}), new flow(new List<int>() {27,28}, true), new flow(new List<int>() {28,29,30}, "Let me throw that coffee out and we'll get going.", "Let's get out of here."), new flow(new List<int>() {29,31}, true), new flow(new List<int>() {30,31}), new flow(new List<int>() {31,32,33}, "The menu's right there on the table.", "Here's a menu."), new flow(new List<int>() {32,34}), new flow(new List<int>() {33,34}, true), new flow(new List<int>() {34,35,36}, "BATTLE"), new flow(new List<int>() {35,37}), new flow(new List<int>() {36,37}, true), new flow(new List<int>() {37,38}), new flow(new List<int>() {38,39,40}, "Sure, here you go.", "It's right there."), new flow(new List<int>() {39,41}), new flow(new List<int>() {40,41}, true), new flow(new List<int>() {41,42,43}, "BATTLE"), new flow(new List<int>() {42,44}), new flow(new List<int>() {43,44}, true), new flow(new List<int>() {44,45,46}, "BATTLE"), new flow(new List<int>() {45,47}), new flow(new List<int>() {46,47}, true), new flow(new List<int>() {47,48,49}, "Anything that doesn't involve you touching me.", "Maybe we can finish this date if you don't mind."), new flow(new List<int>() {48,50}, true), new flow(new List<int>() {49,50}), new flow(new List<int>() {50,51,52}, "Can you grab the bill?", "I'll get the bill."), new flow(new List<int>() {51,53}, true), new flow(new List<int>() {52,53}), new flow(new List<int>() {53,54}), new flow(new List<int>() {54,55,56}, "I don't think I could do that.", "There's no way that's going to happen."), new flow(new List<int>() {55,57}, true), new flow(new List<int>() {56,57}), new flow(new List<int>() {57,58,59}, "Alright. But I'm closing my eyes.", "Just do it quickly already. I can't look."), new flow(new List<int>() {58,59}), new flow(new List<int>() {59,60})
              };

              /// <summary>
              /// Branch data for one section. The constructor overloads leave unset options null,
              /// and Play_Nav treats a null Option_A as a plain Continue prompt.
              /// </summary>
              class flow {
                  public string Option_A;
                  public string Option_B;
                  public bool Get_Cooties;
                  public List<int> From_To = new List<int>();

                  public flow(List<int> from_to) {
                      From_To = from_to;
                  }

                  public flow(List<int> from_to, bool get_cooties) {
                      From_To = from_to;
                      Get_Cooties = get_cooties;
                  }

                  public flow(List<int> from_to, string option_a) {
                      From_To = from_to;
                      Option_A = option_a;
                  }

                  public flow(List<int> from_to, string option_a, string option_b) {
                      From_To = from_to;
                      Option_A = option_a;
                      Option_B = option_b;
                  }
              }

              /// <summary>
              /// True once the save file has been read or created; Check_Profile keeps calling
              /// LoadData until then.
              /// </summary>
              bool DataLoaded;
              SaveGameData savegamedata = new SaveGameData();
              StorageDevice Storage_Device;
              StorageContainer Storage_Container;
              IAsyncResult Selector_Result;
              IAsyncResult Container_Result;
              bool StorageDeviceSelected = false;
              /// <summary>
              /// Frames left in which Update does nothing but count down while Draw shows SAVING.
              /// SaveData runs when the count reaches 1, so a request of 30 gives 29 frames with
              /// the bar visible before the blocking write.
              /// </summary>
              int SaveGameRequested = 0;
              string File_Name = "Game_Save";

              /// <summary>
              /// Opens the container by blocking on its async handle, replaces the file and writes
              /// the score table as XML. Save_Set copies the live table in just before serializing.
              /// Any exception is caught and dropped, so a failed write shows no message and is not
              /// retried.
              /// </summary>
              void SaveData() {
                  try {
                      IAsyncResult result = Storage_Device.BeginOpenContainer(File_Name, null, null);
                      result.AsyncWaitHandle.WaitOne();

                      StorageContainer container = Storage_Device.EndOpenContainer(result);
                      result.AsyncWaitHandle.Close();

                      string filename = File_Name + ".sav";
                      if(container.FileExists(filename))
                          container.DeleteFile(filename);

                      Stream stream = container.CreateFile(filename);

                      XmlSerializer serializer = new XmlSerializer(typeof(SaveGameData));
                      Save_Set();
                      serializer.Serialize(stream, savegamedata);
                      stream.Close();

                      container.Dispose();
                  } catch { }
              }

              /// <summary>
              /// Called every frame from Check_Profile until DataLoaded is set. The first call only
              /// opens the device selector and marks it as shown. Later calls do nothing until the
              /// selector completes; then one call opens the container, blocking, and either
              /// creates or reads the file.
              /// </summary>
              void LoadData() {
                  try {
                      if(!StorageDeviceSelected) {
                          Selector_Result = StorageDevice.BeginShowSelector((PlayerIndex)Primary_Pad, null, null);
                          StorageDeviceSelected = true;
                      } else if(Selector_Result.IsCompleted) {
                      // Keeps a device already picked in this session and ends the selector only
                      // when none is held. Init_Title and Menu_Move null it on return to press
                      // start.
                      if(Storage_Device == null)
                          Storage_Device = StorageDevice.EndShowSelector(Selector_Result);
                      Container_Result = Storage_Device.BeginOpenContainer(File_Name, null, null);
                      Container_Result.AsyncWaitHandle.WaitOne();

                      Storage_Container = Storage_Device.EndOpenContainer(Container_Result);
                      Container_Result.AsyncWaitHandle.Close();

                      string filename = File_Name + ".sav";
                      // A missing file means a fresh profile: the table is blanked, an empty file
                      // is created, and a save is scheduled 30 frames later to fill it with the
                      // blank table.
                      if(!Storage_Container.FileExists(filename)) {
                          Stream write = Storage_Container.CreateFile(filename);

                          Create_Set();
                          SaveGameRequested = 30;
                          write.Close();
                          Storage_Container.Dispose();
                          DataLoaded = true;
                          return;
                      }
                      Stream read = Storage_Container.OpenFile(filename, FileMode.Open);

                      XmlSerializer serializer = new XmlSerializer(typeof(SaveGameData));
                      // Deserializing replaces savegamedata as a whole. Load_Set then copies it
                      // into the live table, so the file must hold at least as many entries as
                      // Highscore.Score.
                      savegamedata = (SaveGameData)serializer.Deserialize(read);

                      Load_Set();
                      read.Close();
                      
                      Storage_Container.Dispose();
                      DataLoaded = true;
                      }
                  } catch {
                      Error_Call((PlayerIndex)Primary_Pad, "Load Cancelled", "A Storage Device is required to play this game.  If the Storage Device was not removed, your SAVE file may have become corrupted.  Return to the Dashboard and delete " + File_Name + " from your Storage Device", new List<string>() {"Ok"}, MessageBoxIcon.Warning);
                      Press_Start = true;
                      FadeTo(state.Title);
                  }
              }

              /// <summary>
              /// Resets every table entry to a dotted placeholder name with zero score and chain.
              /// </summary>
              void Create_Set() {
                  for(int a = 0; a < Highscore.Score.Length; a++) {
                      Highscore.Score[a].Name = "........";
                      Highscore.Score[a].Score1 = 0;
                      Highscore.Score[a].Score2 = 0;
                  }
              }

              /// <summary>
              /// Copies the loaded entries into the live table. Highscores_Init then rebuilds the
              /// cached score strings and name scales, which the table screen draws from.
              /// </summary>
              void Load_Set() {

                  for(int a = 0; a < Highscore.Score.Length; a++) {
                      Highscore.Score[a].Name = savegamedata.Scores[a].Name;
                      Highscore.Score[a].Score1 = savegamedata.Scores[a].Score1;
                      Highscore.Score[a].Score2 = savegamedata.Scores[a].Score2;
                  }
                  Highscores_Init();
              }

              /// <summary>
              /// Copies the live table into the serializable object. Its loop runs over the live
              /// table's length, so savegamedata.Scores needs at least that many entries; Init_Game
              /// creates them.
              /// </summary>
              void Save_Set() {

                  for(int a = 0; a < Highscore.Score.Length; a++) {
                      savegamedata.Scores[a].Name = Highscore.Score[a].Name;
                      savegamedata.Scores[a].Score1 = Highscore.Score[a].Score1;
                      savegamedata.Scores[a].Score2 = Highscore.Score[a].Score2;
                  }
              }

              /// <summary>
              /// Shape of the XML save file: a fixed array of ten score entries.
              /// </summary>
              public class SaveGameData {
                  public score[] Scores = new score[10];
              }

              /// <summary>
              /// Runs after each state's input handling, but only when the save system is on and a
              /// pad has claimed the session.
              /// </summary>
              void Check_Profile() {
                  if(!Uses_Data)
                      return;

                  if(Press_Start || State == state.Load)
                      return;

                  // The claiming pad needs a signed-in, non-guest profile. Without one, the game
                  // returns to press start and either warns about the guest profile or opens the
                  // sign-in pane.
                  if(Gamer.SignedInGamers[(PlayerIndex)Primary_Pad] == null || Gamer.SignedInGamers[(PlayerIndex)Primary_Pad].IsGuest) {
                      Press_Start = true;
                      FadeTo(state.Title);
                    if(Gamer.SignedInGamers[(PlayerIndex)Primary_Pad] != null && Gamer.SignedInGamers[(PlayerIndex)Primary_Pad].IsGuest)
                        Error_Call((PlayerIndex)Primary_Pad, "Guest Profile", "This game cannot be played using a GUEST profile.", new List<string>() {"Ok"}, MessageBoxIcon.Warning);
                      else
                        Guide.ShowSignIn(1, false);
                  } else {
                      // Loading continues frame by frame through LoadData until done. After that,
                      // a disconnected storage device sends the player back to press start.
                      if(!DataLoaded) {
                          LoadData();
                      } else {
                          if(!Storage_Device.IsConnected) {
                              Press_Start = true;
                              FadeTo(state.Title);
                          }
                      }
                  }
              }
#endregion

#region GUILDE
              /// <summary>
              /// Acts only on the first frame the game is out of trial mode and not yet marked
              /// bought. It marks the game bought and puts the menu cursor on the first item, which
              /// keeps the cursor inside the list once the unlock item is dropped from it.
              /// </summary>
              void Check_Trial_Mode() {
                  if(!(!Guide.IsTrialMode && !I_Bought_The_Game))
                      return;

                  Menu_Selection = 0;
                  I_Bought_The_Game = true;
              }
#endregion

#region AUDIO
              /// <summary>
              /// XACT category named Music. The Music menu item sets its volume to 0 or 1.
              /// </summary>
              AudioCategory Volume;

              AudioEngine MyAudioEngine;

              WaveBank MyWaveBank;
              SoundBank MySoundBank;

              /// <summary>
              /// Music and VO are XACT cues; a cue is replaced, not replayed, after it stops. Intro
              /// and Win are songs played through MediaPlayer, which also feeds the visualization
              /// data for the doctor's mouth.
              /// </summary>
              Cue Music;
              Song Intro;
              Song Win;
              Cue VO;

#endregion

#region BACK

              /// <summary>
              /// Lays the background strips end to end from x 0, each starting where the previous
              /// one's width ends, and starts a fresh colour cycle. Menu_Move calls it before play,
              /// since Back_Move and Back_Draw read both.
              /// </summary>
              void Back_Init() {
                  Back = new List<back>();

                  float distance = 0;
                  for(int a = 0; a < image_back.Length; a++) {
                      Back.Add(new back(a, distance));
                      distance += image_back[a].Width;
                  }

                  Rainbow = new rainbow();
              }

              /// <summary>
              /// Scrolls every strip left by 0.25 pixels per frame, which is 15 pixels per second
              /// at 60 updates. A strip whose right edge has passed x 0 is moved to start at the
              /// rightmost edge of the others, so the strips loop with no gap.
              /// </summary>
              void Back_Move() {
                  for(int a = 0; a < Back.Count; a++) {
                      Back[a].X -= 0.25f;
                      if(Back[a].X < -image_back[Back[a].Number].Width) {
                          float right_edge = 0;
                          // Searches the other strips for the furthest right edge. Skipping the
                          // strip being moved keeps it from lining up after itself.
                          for(int b = 0; b < Back.Count; b++) {
                              if(a != b && Back[b].X + image_back[Back[b].Number].Width > right_edge)
                                  right_edge = Back[b].X + image_back[Back[b].Number].Width;
                          }
                          Back[a].X = right_edge;
                      }
                  }

                  Rainbow_Move();
              }

              /// <summary>
              /// Covers the screen with image_box first, then draws only the strips that overlap
              /// the 1280-pixel width. A second pass centres a divider on each strip's right edge,
              /// so a divider shows once either half of it is on screen.
              /// </summary>
              void Back_Draw() {
                  spriteBatch.Draw(image_box, new Rectangle(0, 0, 1280, 720), Color.White);
                  for(int a = 0; a < Back.Count; a++) {
                      if(Back[a].X < 1280 && Back[a].X + image_back[Back[a].Number].Width > 0)
                          spriteBatch.Draw(image_back[Back[a].Number], new Vector2(Back[a].X, 0), null, Rainbow.Color_C);
                  }
                  for(int a = 0; a < Back.Count; a++) {
                      if(Back[a].X + image_back[Back[a].Number].Width - image_divider.Width / 2 < 1280 && Back[a].X + image_back[Back[a].Number].Width + image_divider.Width / 2 > 0)
                          spriteBatch.Draw(image_divider, new Vector2(Back[a].X + image_back[Back[a].Number].Width, 0), null, Rainbow.Color_C, 0, new Vector2(image_divider.Width / 2, 0), 1f, SpriteEffects.None, 0);
                  }
              }

              /// <summary>
              /// Blends from Color_A to Color_B over Timer_Max frames. When the timer wraps, B
              /// becomes the new A and a new pastel is picked, so the colour drifts with no jumps.
              /// </summary>
              void Rainbow_Move() {
                  Rainbow.Timer++;
                  if(Rainbow.Timer >= Rainbow.Timer_Max) {
                      Rainbow.Timer = 0;
                      Rainbow.Color_A = Rainbow.Color_B;
                      Rainbow.Color_B = MyMath.Color_Pastel();
                  }
                  // Multiplying an XNA Color by 0.5 scales alpha as well, so the background tint
                  // is drawn half-transparent over the white box.
                  Rainbow.Color_C = Color.Lerp(Rainbow.Color_A, Rainbow.Color_B, Rainbow.Timer / Rainbow.Timer_Max) * 0.5f;
              }

              List<back> Back = new List<back>();

#endregion

#region MINIGAME

              /// <summary>
              /// Each fresh A press raises the pointer 5 pixels. It starts at 500, so a target of
              /// 340 takes 33 presses. Running out of time sends the player down the losing
              /// branch and adds a hit.
              /// </summary>
              void Minigame_Move() {
                  if(Control.Buttons.A == ButtonState.Pressed && Old_Control.Buttons.A == ButtonState.Released) {
                      Minigame.Y -= 5;

                      // Passing above the target wins: the minigame is closed and play moves to
                      // the section in From_To[1].
                      if(Minigame.Y < Minigame.Target) {
                          Minigame_Over();
                          Section.Number = Flow[Section.Number].From_To[1];
                      }
                  }

                  // The timer ticks on every frame, including one with a winning press.
                  Minigame.Time--;

                  // Running out of time closes the minigame, adds a hit, and moves to the section
                  // in From_To[2].
                  if(Minigame.Time <= 0) {
                      Minigame_Over();
                      Increase_Cooties();
                      Section.Number = Flow[Section.Number].From_To[2];
                  }

                  // Fade climbs toward Fade_Max while the minigame runs. Play_Nav lowers it again
                  // afterwards, so the pieces slide back out.
                  if(Minigame.Fade < Minigame.Fade_Max)
                      Minigame.Fade++;

                  // Flips the prompt size every 3 frames, so the A prompt pulses with a 6-frame
                  // cycle.
                  Minigame.Toggle++;
                  if(Minigame.Toggle >= 3) {
                      Minigame.Toggle = 0;
                      Minigame.Big = !Minigame.Big;
                  }
              }

              void Minigame_Draw() {
                  // Drawn while active or still fading out. Every piece is placed by Fade /
                  // Fade_Max: at 0, the pointer sits 500 pixels above its place, the target sits
                  // at y 720 and the timer bar at x 1280; at 1, all are in place.
                  if(Minigame.Active || Minigame.Fade > 0f) {
                      spriteBatch.Draw(image_hand, Vector2.Zero, Color.White * MathHelper.Lerp(0, 1, Minigame.Fade / Minigame.Fade_Max));
                      spriteBatch.Draw(image_point, new Vector2(640, Minigame.Y + MathHelper.Lerp(-500, 0, Minigame.Fade / Minigame.Fade_Max)), null, Color.White, 0, new Vector2(image_point.Width / 2, image_point.Height), 1f, SpriteEffects.None, 0);
                      spriteBatch.Draw(image_target, new Vector2(640, Minigame.Target + MathHelper.Lerp(720 - Minigame.Target, 0, Minigame.Fade / Minigame.Fade_Max)), null, Color.White, 0, new Vector2(image_target.Width / 2, image_target.Height / 2), 1f, SpriteEffects.None, 0);
                      spriteBatch.Draw(image_box, new Rectangle((int)MathHelper.Lerp(1280, 1102, Minigame.Fade / Minigame.Fade_Max), 72, 50, 425), new Color(64, 0, 0));
                      // Timer fill drains downward from the top of the 425-pixel bar. With half
                      // the time left, it starts at y 284 and is 212 pixels tall.
                      spriteBatch.Draw(image_box, new Rectangle((int)MathHelper.Lerp(1280, 1102, Minigame.Fade / Minigame.Fade_Max), (int)MathHelper.Lerp(497, 72, Minigame.Time / Minigame.Time_Max), 50, (int)MathHelper.Lerp(0, 425, Minigame.Time / Minigame.Time_Max)), Color.Red);
                      spriteBatch.Draw(image_bar_top, new Vector2(MathHelper.Lerp(1305, 1127, Minigame.Fade / Minigame.Fade_Max), 284.5f), null, Color.White, 0, new Vector2(image_bar_top.Width / 2, image_bar_top.Height / 2), 1f, SpriteEffects.None, 0);
                      // The large frame draws the A at full scale. The small frame draws it at 0.9
                      // with a 25 percent black copy over it, which darkens it.
                      if(Minigame.Big)
                          spriteBatch.Draw(image_big_a, new Vector2(MathHelper.Lerp(-image_big_a.Width / 2, 128 + image_big_a.Width / 2, Minigame.Fade / Minigame.Fade_Max), Minigame.Target), null, Color.White, 0, new Vector2(image_big_a.Width / 2, image_big_a.Height / 2), 1f, SpriteEffects.None, 0);
                      else {
                          spriteBatch.Draw(image_big_a, new Vector2(MathHelper.Lerp(-image_big_a.Width / 2, 128 + image_big_a.Width / 2, Minigame.Fade / Minigame.Fade_Max), Minigame.Target), null, Color.White, 0, new Vector2(image_big_a.Width / 2, image_big_a.Height / 2), 0.9f, SpriteEffects.None, 0);
                          spriteBatch.Draw(image_big_a, new Vector2(MathHelper.Lerp(-image_big_a.Width / 2, 128 + image_big_a.Width / 2, Minigame.Fade / Minigame.Fade_Max), Minigame.Target), null, Color.Black * 0.25f, 0, new Vector2(image_big_a.Width / 2, image_big_a.Height / 2), 0.9f, SpriteEffects.None, 0);
                      }
                  }
              }

              /// <summary>
              /// Closes the minigame and brings back the meter. The syringe returns if no shot has
              /// been taken and the meter shows more than 0.1. The panic music is swapped for the
              /// play cue. Fade_Screens runs here, before the caller changes Section.Number, so the
              /// outgoing image is the one captured.
              /// </summary>
              void Minigame_Over() {
                  Minigame.Active = false;
                  Fade_Screens();
                  Init_Section();
                  Bar_X_Target = 128;
                  if(!Taken_Shot && Cooties > 0.1f)
                      Shot_X_Target = 1152 - image_seringe.Width;
                  Music.Stop(AudioStopOptions.Immediate);
                  Music = MySoundBank.GetCue("music_play");
                  Music.Play();
                  MySoundBank.PlayCue("slide1");
              }

#endregion

#region FADE

              /// <summary>
              /// Adds a third to the meter target and freezes section progress until the voice cue
              /// ends. Traced from empty: one hit gives a third, two give two thirds, and a third
              /// hit reaches 1 and loses. A shot in between takes back a third, which allows one
              /// more hit.
              /// </summary>
              void Increase_Cooties() {
                  Section.Just_Got_Cooties = true;

                  Cooties_Target += 1 / 3f;

                  // Tested against 0.9, so the third hit loses even if three float thirds add up
                  // to slightly under 1. The target is then set to exactly 1.
                  if(Cooties_Target > 0.9f) {
                      Lose = true;
                      Cooties_Target = 1f;
                      Say("lose");
                      Shot_X_Target = 1280;
                      MySoundBank.PlayCue("slide1");
                  } else {
                      Say("hit");
                      // Before the shot is used, each survivable hit slides the syringe back in as
                      // a reminder.
                      if(!Taken_Shot) {
                          Shot_X_Target = 1152 - image_seringe.Width;
                          MySoundBank.PlayCue("slide1");
                      }
                  }

                  MySoundBank.PlayCue("hit 2");
                  // Sets 30 frames of shake. Play_Draw also tints the screen toward red by
                  // Shake_Counter / 30, so the red fades along with the shake.
                  Shake_Counter = 30;
              }

              void Doctor_Move() {
                  // The doctor slides in beside the syringe only while a hit or lose cue is
                  // playing, and slides off otherwise. Each frame closes a fifth of the gap, so
                  // after 10 frames about 11 percent of the distance remains.
                  if(VO.IsPlaying && (VO.Name == "hit" || VO.Name == "lose"))
                      Doctor.Target_X = 1152 - image_seringe.Width - image_doctor.Width * 0.5f;
                  else
                      Doctor.Target_X = 1280;
                  Doctor.X += (Doctor.Target_X - Doctor.X) / 5;
              }

              void Doctor_Draw() {
                  // Drawn at half scale. The mouth uses the same (11, -72) offset from centre as
                  // the full-size help screen, halved to match.
                  spriteBatch.Draw(image_doctor, new Vector2(Doctor.X, 72), null, Color.White, 0f, Vector2.Zero, 0.5f, SpriteEffects.None, 0f);
                  spriteBatch.Draw(image_mouth, new Vector2(Doctor.X + image_doctor.Width / 2 * 0.5f, 72 + image_doctor.Height / 2 * 0.5f) + new Vector2(11, -72) * 0.5f, null, Color.White, 0f, new Vector2(image_mouth.Width / 2, image_mouth.Height / 2), 0.5f, SpriteEffects.None, 0f);
              }

              int Shake_Counter;

              /// <summary>
              /// Maps the loudness of the playing song to one of five mouth heights. The frequency
              /// bins are summed and clamped to 0 to 100, then scaled to 0 to 4 and truncated to an
              /// index. A sum of 60 gives 2.4, then index 2, then 0.25; only a sum of 100 reaches
              /// the full-open value.
              /// </summary>
              void Doctor_Mouth() {
                  float[] levels = new float[] { 0.1f, 0.1f, 0.25f, 0.5f, 1 };
                  float total = Vis.Frequencies.Sum();

                  total = MathHelper.Clamp(total, 0, 100);
                  Doctor.Mouth = levels[(int)MathHelper.Lerp(0, 4, total / 100)];
              }

              /// <summary>
              /// Starts the current section: it shows the first image, waits 30 frames before the
              /// voice cue, sets the per-image interval from Stat, and recentres with a new drift.
              /// Callers set Section.Number before calling it.
              /// </summary>
              void Init_Section() {
                  Section.Frame = 1;
                  Section.Wait_To_Play = 30;
                  Section.Interval = (int)(Stat[Section.Number][0] * 60.0f / (Stat[Section.Number].Count - 1));
                  New_Direction();
              }

              void New_Direction() {
                  Section.Position = new Vector2(640, 360);
                  // Drift is the vector for a random whole-degree angle divided by 15, so movement
                  // is slow. Play_Nav adds it every frame while images remain or the voice cue
                  // plays.
                  Section.Direction = MyMath.GetVector(MathHelper.ToRadians(MyMath.GetRandomInteger(0, 359))) / 15;
              }

              /// <summary>
              /// Stops the previous cue first so only one voice line plays. Section cues are named
              /// by section number as text.
              /// </summary>
              void Say(string text) {
                  VO.Stop(AudioStopOptions.Immediate);
                  // The stop request swaps in a fresh, unplayed hit cue. Later IsPlaying and Name
                  // checks then read a valid but silent cue.
                  if(text == "stop") {
                      VO = MySoundBank.GetCue("hit");
                      return;
                  }
                  VO = MySoundBank.GetCue(text);
                  VO.Play();
              }

              /// <summary>
              /// Snapshots the outgoing image and its position and restarts both fade counters, so
              /// Play_Draw can cross-fade. It has to run before Section.Number or Frame changes.
              /// Section 59 captures the doctor backdrop, because its Stat row holds no image.
              /// </summary>
              void Fade_Screens() {
                  Section.Fade_Old = 0;
                  Section.Fade_New = 0;
                  if(Section.Number == 59)
                      Section.Old_Screen = image_doctor_background;
                  else
                      Section.Old_Screen = image_screen[Stat[Section.Number][Section.Frame]];
                  Section.Counter = 0;
                  Section.Old_Position = Section.Position;
              }

              /// <summary>
              /// Reads a gesture that lowers the meter by a third once per run. The left stick must
              /// trace two full loops through the four directions, either way round, each ending
              /// back where it began; then X must be pressed twice, and each step must come within
              /// 120 frames of the last.
              /// </summary>
              void Shot_Listen() {
                  // After a success, this branch counts up to 120 frames while the success message
                  // shows, then replaces the shot with a fresh one. Taken_Shot stays set, so no
                  // second shot can start.
                  if(Shot.Get_Shot) {
                      Shot.Got_It_Wait++;
                      if(Shot.Got_It_Wait >= 120)
                          Shot = new shot();
                  } else {
                      // A finished combo sets this to 60. The shot lands when the count reaches
                      // zero, about one second after the second X press.
                      if(Shot.Got_It_Wait > 0) {
                          Shot.Got_It_Wait--;
                          if(Shot.Got_It_Wait <= 0) {
                              Shot.Get_Shot = true;
                              Cooties_Target -= 1 / 3f;
                              if(Cooties_Target < 0)
                                  Cooties_Target = 0;
                              Taken_Shot = true;
                              Shot_X_Target = 1280;
                              MySoundBank.PlayCue("slide1");
                              MySoundBank.PlayCue("complete");
                          }
                      } else {
                          // Gesture input is read only before a loss, before any shot, and while
                          // the meter visibly shows more than 0.1.
                          if(!Lose && !Taken_Shot && Cooties > 0.1f) {
                              // A stick inside the ±0.5 dead zone gives no direction, and left and
                              // right win over up and down when both are pushed.
                              string dir = "";
                              if(Control.ThumbSticks.Left.X < -0.5f)
                                  dir = "L";
                              else if(Control.ThumbSticks.Left.X > 0.5f)
                                  dir = "R";
                              else if(Control.ThumbSticks.Left.Y < -0.5f)
                                  dir = "D";
                              else if(Control.ThumbSticks.Left.Y > 0.5f)
                                  dir = "U";
                              // A new direction is added only when it differs from the last one
                              // recorded. Holding a direction, or passing through the centre back
                              // to the same one, adds nothing. Each new direction restarts the
                              // 120-frame timeout.
                              if(dir != "" && dir != Shot.Last) {
                                  Shot.Sequence += dir;
                                  Shot.Last = dir;
                                  Shot.Timeout = 120;
                              }

                              // Two steps must be neighbouring directions, in either rotation.
                              // Otherwise the sequence restarts from the current direction: for
                              // example, UD becomes D.
                              if(Shot.Sequence.Length == 2) {
                                  if(!Shot.Sequence.StartsWith("UR") && !Shot.Sequence.StartsWith("RD") && !Shot.Sequence.StartsWith("DL") && !Shot.Sequence.StartsWith("LU")
                                      && !Shot.Sequence.StartsWith("UL") && !Shot.Sequence.StartsWith("LD") && !Shot.Sequence.StartsWith("DR") && !Shot.Sequence.StartsWith("RU"))
                                      Shot.Sequence = dir;
                              }
                              // Three and four steps must keep turning the same way as the first
                              // two, so a loop cannot change direction partway round.
                              if(Shot.Sequence.Length == 3) {
                                  if(Shot.Sequence != "URD" && Shot.Sequence != "RDL" && Shot.Sequence != "DLU" && Shot.Sequence != "LUR"
                                      && Shot.Sequence != "ULD" && Shot.Sequence != "LDR" && Shot.Sequence != "DRU" && Shot.Sequence != "RUL")
                                      Shot.Sequence = dir;
                              }
                              if(Shot.Sequence.Length == 4) {
                                  if(Shot.Sequence != "URDL" && Shot.Sequence != "RDLU" && Shot.Sequence != "DLUR" && Shot.Sequence != "LURD"
                                      && Shot.Sequence != "ULDR" && Shot.Sequence != "LDRU" && Shot.Sequence != "DRUL" && Shot.Sequence != "RULD")
                                      Shot.Sequence = dir;
                              }
                              // Five steps that return to the start make one loop. The sequence
                              // restarts at that closing direction, so U R D L U followed by R D L
                              // U completes a second loop with four more moves.
                              if(Shot.Sequence.Length == 5) {
                                  if(Shot.Sequence == "URDLU" || Shot.Sequence == "RDLUR" || Shot.Sequence == "DLURD" || Shot.Sequence == "LURDL"
                                      || Shot.Sequence == "ULDRU" || Shot.Sequence == "LDRUL" || Shot.Sequence == "DRULD" || Shot.Sequence == "RULDR") {
                                      // Only a first or second loop counts. A third loop while the
                                      // combo holds two loops clears it.
                                      if(Shot.Combo == "" || Shot.Combo == "C") {
                                          Shot.Combo += "C";
                                          MySoundBank.PlayCue("combo");
                                      } else
                                          Shot.Combo = "";
                                      Shot.Sequence = dir;
                                  } else
                                      Shot.Sequence = dir;
                              }

                              // X after two loops records a dot, and a second X completes the
                              // combo and starts the 60-frame countdown. X pressed at any other
                              // point clears the combo.
                              if(Control.Buttons.X == ButtonState.Pressed && Old_Control.Buttons.X == ButtonState.Released) {
                                  if(Shot.Combo == "CC" || Shot.Combo == "CCD") {
                                      Shot.Combo += "D";
                                      if(Shot.Combo == "CCDD")
                                          Shot.Got_It_Wait = 60;
                                      else
                                          Shot.Timeout = 120;
                                      MySoundBank.PlayCue("combo");
                                  } else
                                      Shot.Combo = "";
                              }
                          }
                      }
                  }
                  // With no new input for 120 frames, combo and sequence are cleared. The timer is
                  // frozen once the combo is complete, so the countdown to the shot cannot be cut
                  // short.
                  if(Shot.Combo != "CCDD" && Shot.Timeout > 0) {
                      Shot.Timeout--;
                      if(Shot.Timeout <= 0) {
                          Shot.Timeout = 0;
                          Shot.Combo = "";
                          Shot.Sequence = "";
                      }
                  }
              }

              void Shot_Draw() {
                  // Text sits centred just above the text bar: 5 pixels above a line of Font2
                  // stacked on top of the bar's height, measured up from y 648.
                  if(Shot.Get_Shot)
                      spriteBatch.DrawString(Font2, "NOW YOU GOT YOUR COOTIES SHOT", new Vector2(640 - Font2.MeasureString("NOW YOU GOT YOUR COOTIES SHOT").X / 2, 648 - image_text_bar.Height - Font2.MeasureString("0").Y - 5), Color.Yellow);
                  else {
                      if(Shot.Combo == "C")
                          spriteBatch.DrawString(Font2, "CIRCLE...", new Vector2(640 - Font2.MeasureString("CIRCLE...").X / 2, 648 - image_text_bar.Height - Font2.MeasureString("0").Y - 5), Color.White);
                      if(Shot.Combo == "CC")
                          spriteBatch.DrawString(Font2, "CIRCLE...CIRCLE...", new Vector2(640 - Font2.MeasureString("CIRCLE...CIRCLE...").X / 2, 648 - image_text_bar.Height - Font2.MeasureString("0").Y - 5), Color.White);
                      if(Shot.Combo == "CCD")
                          spriteBatch.DrawString(Font2, "CIRCLE...CIRCLE...DOT...", new Vector2(640 - Font2.MeasureString("CIRCLE...CIRCLE...DOT...").X / 2, 648 - image_text_bar.Height - Font2.MeasureString("0").Y - 5), Color.White);
                      if(Shot.Combo == "CCDD") {
                          // The completed combo text blinks with Flash, three frames on and three
                          // off.
                          if(Flash < 3)
                              spriteBatch.DrawString(Font2, "CIRCLE...CIRCLE...DOT...DOT", new Vector2(640 - Font2.MeasureString("CIRCLE...CIRCLE...DOT...DOT").X / 2, 648 - image_text_bar.Height - Font2.MeasureString("0").Y - 5), Color.White);
                      }
                  }
              }

              void Text_Move() {
                  if(Text.Active) {
                      // A Target_Y of 790 marks a bar on its way out below the 720-pixel screen,
                      // so input is ignored while it leaves.
                      if(Text.Target_Y != 790) {
                          if(Control.Buttons.A == ButtonState.Pressed && Old_Control.Buttons.A == ButtonState.Released) {
                              // Section 59 is the last scene. A stops its song and jumps straight
                              // to section 60, which has no Flow entry.
                              if(Section.Number == 59) {
                                  if(Microsoft.Xna.Framework.Media.MediaPlayer.State == Microsoft.Xna.Framework.Media.MediaState.Playing)
                                      Microsoft.Xna.Framework.Media.MediaPlayer.Stop();
                                  Text.Target_Y = 790;
                                  Fade_Screens();
                                  Section.Number = 60;
                                  Init_Section();
                                  MySoundBank.PlayCue("slide2");
                              } else if(Section.Number == 60) {
                                  FadeTo(state.Title);
                                  MySoundBank.PlayCue("slide2");
                              } else {
                                  // Leaving section 58 parks the meter off screen for the ending.
                                  if(Section.Number == 58)
                                      Bar_X_Target = -102;
                                  // The hit flag is read from the destination's Flow entry, so the
                                  // cost belongs to entering a section. For example, choosing B in
                                  // section 4 leads to section 6, whose entry is flagged, and adds
                                  // a hit.
                                  if(Flow[Flow[Section.Number].From_To[1]].Get_Cooties)
                                      Increase_Cooties();
                                  // Order matters: the old image is captured before the section
                                  // number changes, and Init_Section reads the new number
                                  // afterwards.
                                  Text.Target_Y = 790;
                                  Fade_Screens();
                                  Section.Number = Flow[Section.Number].From_To[1];
                                  Init_Section();
                                  MySoundBank.PlayCue("slide2");
                              }
                              MySoundBank.PlayCue("click");
                          } else if(Section.Number < 60 && Flow[Section.Number].From_To.Count == 3 && Control.Buttons.B == ButtonState.Pressed && Old_Control.Buttons.B == ButtonState.Released) {
                              // B counts only for sections with a two-way choice. The check for
                              // Number < 60 comes first, because Flow has no entry 60.
                              if(Flow[Flow[Section.Number].From_To[2]].Get_Cooties)
                                  Increase_Cooties();
                              Text.Target_Y = 790;
                              Fade_Screens();
                              Section.Number = Flow[Section.Number].From_To[2];
                              Init_Section();
                              MySoundBank.PlayCue("slide2");
                              MySoundBank.PlayCue("click");
                          }
                      }
                      // The bar eases a fifth of the gap per frame. Once it is heading out and
                      // within a pixel of its target, it stops being active and drawn.
                      Text.Y += (Text.Target_Y - Text.Y) / 5;
                      if(Text.Target_Y == 790 && Text.Target_Y - Text.Y < 1)
                          Text.Active = false;
                  }
              }

              void Text_Draw() {
                  if(Text.Active) {
                      // Options are hidden as soon as the bar starts leaving, while the empty bar
                      // finishes sliding away.
                      spriteBatch.Draw(image_text_bar, new Vector2(640, Text.Y), null, Color.White, 0f, new Vector2(image_text_bar.Width / 2, image_text_bar.Height / 2), 1f, SpriteEffects.None, 0);
                      if(Text.Target_Y != 790) {
                          // One option is centred on the bar. Two options sit 25 pixels above and
                          // below its centre, each beside its button icon. Every line of text is
                          // drawn twice, first in 25 percent black 2 pixels down and right as a
                          // shadow.
                          if(Text.Text_B == null) {
                              spriteBatch.Draw(image_control_a, new Vector2(128, Text.Y), null, Color.White, 0, new Vector2(image_control_a.Width / 2, image_control_a.Height / 2), 1f, SpriteEffects.None, 0f);
                              spriteBatch.DrawString(Font2, Text.Text_A, new Vector2(image_control_a.Width / 2 + 5 + 128 + 2, Text.Y + 4 + 2), Color.Black * 0.25f, 0, new Vector2(0, Font2.MeasureString("0").Y / 2), 1f, SpriteEffects.None, 0f);
                              spriteBatch.DrawString(Font2, Text.Text_A, new Vector2(image_control_a.Width / 2 + 5 + 128, Text.Y + 4), Color.White, 0, new Vector2(0, Font2.MeasureString("0").Y / 2), 1f, SpriteEffects.None, 0f);
                          } else {
                              spriteBatch.Draw(image_control_a, new Vector2(128, Text.Y - 25), null, Color.White, 0, new Vector2(image_control_a.Width / 2, image_control_a.Height / 2), 1f, SpriteEffects.None, 0f);
                              spriteBatch.DrawString(Font2, Text.Text_A, new Vector2(image_control_a.Width / 2 + 5 + 128 + 2, Text.Y - 25 + 4 + 2), Color.Black * 0.25f, 0, new Vector2(0, Font2.MeasureString("0").Y / 2), 1f, SpriteEffects.None, 0f);
                              spriteBatch.DrawString(Font2, Text.Text_A, new Vector2(image_control_a.Width / 2 + 5 + 128, Text.Y - 25 + 4), Color.White, 0, new Vector2(0, Font2.MeasureString("0").Y / 2), 1f, SpriteEffects.None, 0f);
                              spriteBatch.Draw(image_control_b, new Vector2(128, Text.Y + 25), null, Color.White, 0, new Vector2(image_control_b.Width / 2, image_control_b.Height / 2), 1f, SpriteEffects.None, 0f);
                              spriteBatch.DrawString(Font2, Text.Text_B, new Vector2(image_control_b.Width / 2 + 5 + 128 + 2, Text.Y + 25 + 4 + 2), Color.Black * 0.25f, 0, new Vector2(0, Font2.MeasureString("0").Y / 2), 1f, SpriteEffects.None, 0f);
                              spriteBatch.DrawString(Font2, Text.Text_B, new Vector2(image_control_b.Width / 2 + 5 + 128, Text.Y + 25 + 4), Color.White, 0, new Vector2(0, Font2.MeasureString("0").Y / 2), 1f, SpriteEffects.None, 0f);
                          }
                      }
                  }
              }
#endregion

#region HIGHSCORE

              /// <summary>
              /// The in-memory score table. It is drawn by Highscores_Draw, filled by entry or
              /// loading, and written through Save_Set.
              /// </summary>
              highscore Highscore = new highscore(false);
              /// <summary>
              /// Score and chain of the run being entered, compared against the last table entry.
              /// </summary>
              int Score1;
              int Score2;

              /// <summary>
              /// Leaves with Back or B, but not while a save countdown is running.
              /// </summary>
              void Highscores_Nav() {
                  Control = GamePad.GetState((PlayerIndex)Primary_Pad);

                  if(SaveGameRequested == 0 && (Control.Buttons.Back == ButtonState.Pressed && Old_Control.Buttons.Back == ButtonState.Released || Control.Buttons.B == ButtonState.Pressed && Old_Control.Buttons.B == ButtonState.Released)) {
                      FadeTo(state.Title);
                      MySoundBank.PlayCue("click");
                  }
              }

              void Highscores_Draw() {
                  // Three column headers in dark red: NAME right-aligned at x 540, SCORE centred
                  // at 640, CHAIN left-aligned at 740. Rows follow 42 pixels apart from y 255,
                  // using each name's cached scale.
                  spriteBatch.DrawString(Font, "NAME", new Vector2(540, 213), new Color(128, 0, 0), 0, new Vector2(Font.MeasureString("NAME").X, Font.MeasureString("0").Y / 2), 0.6f, SpriteEffects.None, 0);
                  spriteBatch.DrawString(Font, "SCORE", new Vector2(640, 213), new Color(128, 0, 0), 0, new Vector2(Font.MeasureString("SCORE").X / 2, Font.MeasureString("0").Y / 2), 0.6f, SpriteEffects.None, 0);
                  spriteBatch.DrawString(Font, "CHAIN", new Vector2(740, 213), new Color(128, 0, 0), 0, new Vector2(0, Font.MeasureString("0").Y / 2), 0.6f, SpriteEffects.None, 0);

                  for(int a = 0; a < Highscore.Score.Length; a++) {
                      spriteBatch.DrawString(Font, Highscore.Score[a].Name, new Vector2(540, a * 42 + 255), Color.White, 0, new Vector2(Font.MeasureString(Highscore.Score[a].Name).X, Font.MeasureString("0").Y / 2), Highscore.Scale[a], SpriteEffects.None, 0);
                      spriteBatch.DrawString(Font, Highscore.Display[a], new Vector2(640, a * 42 + 255), Color.White, 0, new Vector2(Font.MeasureString(Highscore.Display[a]).X / 2, Font.MeasureString("0").Y / 2), 0.75f, SpriteEffects.None, 0);
                      spriteBatch.DrawString(Font, Highscore.Score[a].Score2.ToString(), new Vector2(740, a * 42 + 255), Color.White, 0, new Vector2(0, Font.MeasureString("0").Y / 2), 0.75f, SpriteEffects.None, 0);
                  }

                  if(SaveGameRequested == 0) {
                      spriteBatch.Draw(image_control_back, new Vector2(1152 - image_control_back.Width, 648 - image_control_back.Height / 2), null, Color.White, 0, new Vector2(0, image_control_back.Height / 2), 1f, SpriteEffects.None, 0);
                      spriteBatch.DrawString(Font, "BACK", new Vector2(1152 - image_control_back.Width - 5 - Font.MeasureString("BACK").X * 0.75f, 648 - image_control_back.Height / 2 + 2), Color.White, 0, new Vector2(0, Font.MeasureString("0").Y / 2), 0.75f, SpriteEffects.None, 0);
                  }
              }

              void Highscores_Init() {
                  for(int a = 0; a < Highscore.Score.Length; a++) {
                      // Caches each score's text, so the table screen reuses it instead of
                      // building strings in every frame.
                      Highscore.Display[a] = Highscore.Score[a].Score1.ToString();
                      // Names are right-aligned at x 540; a long one shrinks so it stays right of x 128.
                      Highscore.Scale[a] = Math.Min(0.75f, 412 / Font.MeasureString(Highscore.Score[a].Name).X);
                  }
              }

              /// <summary>
              /// Runs over several frames. When no keyboard is open, it checks whether Score1 beats
              /// the last table entry and, if so, marks a new entry. The keyboard is then opened
              /// and polled. When it closes, the table is updated and the next call schedules a
              /// save and fades to the table; a score that does not qualify fades straight to the
              /// title.
              /// </summary>
              void Highscores_Name_Entry() {
                  if(Highscore.Keyboard_Result == null) {
                      Highscore.New = false;
                      if(!Highscore.Entered) {
                          if(Score1 > Highscore.Score[Highscore.Score.Length - 1].Score1) {
                              Highscore.Entered = true;
                              Highscore.New = true;
                          }
                      }
                  }

                  // Reached on the call after the keyboard closes: New was cleared at the top
                  // while Entered is still set, so the save is requested once.
                  if(!Highscore.New && Highscore.Entered) {
                      Highscore.Entered = false;
                      SaveGameRequested = 30;
                  }

                  if(Highscore.New) {
                      if(Highscore.Keyboard_Result == null) {
                          // A throw from opening the keyboard clears Entered. The next call runs
                          // the check again and asks again.
                          try {
                              if(Gamer.SignedInGamers[(PlayerIndex)Primary_Pad] == null)
                                  Highscore.Keyboard_Result = Guide.BeginShowKeyboardInput((PlayerIndex)Primary_Pad, "NEW HIGHSCORE!", "Enter Name", "Player " + Primary_Pad, null, null);
                              else
                                  Highscore.Keyboard_Result = Guide.BeginShowKeyboardInput((PlayerIndex)Primary_Pad, "NEW HIGHSCORE!", "Enter Name", Gamer.SignedInGamers[(PlayerIndex)Primary_Pad].Gamertag, null, null);
                          } catch {
                              Highscore.Entered = false;
                          }
                      } else {
                          if(Highscore.Keyboard_Result.IsCompleted) {
                              string name = Guide.EndShowKeyboardInput(Highscore.Keyboard_Result);
                              // A cancelled keyboard returns null, and the name falls back to the
                              // gamertag, or to Player and the zero-based pad number when no
                              // profile is signed in.
                              if(name == null) {
                                  if(Gamer.SignedInGamers[(PlayerIndex)Primary_Pad] == null)
                                      name = "Player " + Primary_Pad;
                                  else
                                      name = Gamer.SignedInGamers[(PlayerIndex)Primary_Pad].Gamertag;
                              }
                              // Names are cut to 15 characters.
                              if(name.Length > 15)
                                  name = name.Remove(15, name.Length - 15);

                              // The new score overwrites the lowest entry, and the table is
                              // re-sorted so it drops into place.
                              if(Score1 > Highscore.Score[Highscore.Score.Length - 1].Score1) {
                                  Highscore.Score[Highscore.Score.Length - 1].Name = name;
                                  Highscore.Score[Highscore.Score.Length - 1].Score1 = Score1;
                                  Highscore.Score[Highscore.Score.Length - 1].Score2 = Score2;

                                  List<score> sorted = new List<score>();
                                  for(int a = 0; a < Highscore.Score.Length; a++)
                                      sorted.Add(Highscore.Score[a]);

                                  // The comparison is reversed to sort from highest to lowest
                                  // score. List.Sort is not stable, so equal scores can change
                                  // order.
                                  sorted.Sort((score s1, score s2) => { return s2.Score1.CompareTo(s1.Score1); });

                                  for(int a = 0; a < Highscore.Score.Length; a++)
                                      Highscore.Score[a] = sorted[a];
                              }
                              Highscore.Keyboard_Result = null;
                          }
                      }
                  }

                  // Once nothing new is pending, the table screen follows a save request and the
                  // title follows otherwise.
                  if(!Highscore.New || SaveGameRequested == 30) {
                      if(SaveGameRequested == 30)
                          FadeTo(state.Highscores);
                      else
                          FadeTo(state.Title);
                  }
              }
#endregion

#region TITLE

              void Init_Title() {
                  // Returning to press start drops every storage handle, so the next player to
                  // press Start selects a device afresh.
                  if(Press_Start) {
                      StorageDeviceSelected = false;
                      Storage_Device = null;
                      Storage_Container = null;
                      Container_Result = null;
                  }

                  Menu_Selection = 0;

                  // Prepares a new visit to the title: the intro delay is set for the help screen,
                  // the meter and syringe are parked off screen, and pause and lose flags are
                  // cleared, followed by a switch to the title music.
                  Intro_Wait = 20;
                  Bar_X = -102;
                  Bar_X_Target = -102;
                  Shot_X = 1280;
                  Shot_X_Target = 1280;
                  State = state.Title;
                  Pause = false;
                  Guide_Paused = false;
                  Show_Cooties_Bar = false;
                  Lose = false;

                  Music.Stop(AudioStopOptions.Immediate);
                  Music = MySoundBank.GetCue("music_title");
                  Music.Play();
              }

              void Title_Nav() {
                  if(Press_Start) {
                      // The Back latch clears only after all four pads release Back.
                      if(GamePad.GetState(PlayerIndex.One).Buttons.Back != ButtonState.Pressed && GamePad.GetState(PlayerIndex.Two).Buttons.Back != ButtonState.Pressed && GamePad.GetState(PlayerIndex.Three).Buttons.Back != ButtonState.Pressed && GamePad.GetState(PlayerIndex.Four).Buttons.Back != ButtonState.Pressed) {
                          Back_Pressed = false;
                      }

                      if(!Back_Pressed) {
                          // Pads are scanned in order, and the first one holding Start claims the
                          // session and becomes Primary_Pad.
                          for(int a = 0; a < 4; a++) {
                              Control = GamePad.GetState((PlayerIndex)a);
                              if(Control.Buttons.Start == ButtonState.Pressed) {
                                  // With saving on, the table is blanked and loading restarts
                                  // through Check_Profile. With it off, data counts as ready at
                                  // once.
                                  if(Uses_Data) {
                                      Create_Set();
                                      DataLoaded = false;
                                      StorageDeviceSelected = false;
                                  } else
                                      DataLoaded = true;
                                  Menu_Selection = 0;
                                  Press_Start = false;
                                  Primary_Pad = a;
                                  MySoundBank.PlayCue("click");
                                  break;
                              }
                              // Back on any pad on the press-start screen exits the game, unless
                              // the latch from leaving the menu is still set.
                              if(Control.Buttons.Back == ButtonState.Pressed && !Back_Pressed)
                                  Exit();
                          }
                      }
                  } else {
                      // Since && binds tighter than ||, the menu responds when saving is off, or
                      // when data is loaded, the device is still connected and no save is pending.
                      if(!Uses_Data || DataLoaded && Storage_Device != null && Storage_Device.IsConnected && SaveGameRequested == 0)
                          Menu_Move();
                  }

                  Pulse += 0.1f;
                  if(Pulse >= 360)
                      Pulse -= 360;

                  // Stops any song left playing from the help screen or from play.
                  if(Microsoft.Xna.Framework.Media.MediaPlayer.State == Microsoft.Xna.Framework.Media.MediaState.Playing)
                      Microsoft.Xna.Framework.Media.MediaPlayer.Stop();
              }

              void Title_Draw() {
                  spriteBatch.Draw(image_title, Vector2.Zero, Color.White);
                  // The prompt's scale swings between 0.70 and 0.80 with the sine of Pulse.
                  if(Press_Start)
                      spriteBatch.DrawString(Font, "PRESS START", new Vector2(702, 360), Color.Gray, 0, new Vector2(Font.MeasureString("PRESS START").X / 2, Font.MeasureString("0").Y / 2), 0.75f + (float)Math.Sin(Pulse) / 20, SpriteEffects.None, 0);
                  else {
                      // The menu is drawn only once data is ready and no save is running.
                      if(DataLoaded && SaveGameRequested == 0)
                          Menu_Draw();
                  }
                  spriteBatch.Draw(image_control_back, new Vector2(128, 648 - image_control_back.Height / 2), null, Color.White, 0, new Vector2(0, image_control_back.Height / 2), 1f, SpriteEffects.None, 0);
                  // The Back label reads EXIT on the press-start screen and NEW in the menu, where
                  // Back returns to press start.
                  if(Press_Start)
                      spriteBatch.DrawString(Font, "EXIT", new Vector2(128 + image_control_back.Width + 5, 648 - image_control_back.Height / 2 + 2), Color.Gray, 0, new Vector2(0, Font.MeasureString("0").Y / 2), 0.75f, SpriteEffects.None, 0);
                  else
                      spriteBatch.DrawString(Font, "NEW", new Vector2(128 + image_control_back.Width + 5, 648 - image_control_back.Height / 2 + 2), Color.Gray, 0, new Vector2(0, Font.MeasureString("0").Y / 2), 0.75f, SpriteEffects.None, 0);
              }

              void Menu_Move() {
                  Control = GamePad.GetState((PlayerIndex)Primary_Pad);

                  // The stick moves the cursor only when its vertical value was exactly 0 in the
                  // previous frame. Holding it steps once instead of scrolling.
                  if(Control.DPad.Up == ButtonState.Pressed && Old_Control.DPad.Up == ButtonState.Released || Control.ThumbSticks.Left.Y > 0 && Old_Control.ThumbSticks.Left.Y == 0) {
                      Menu_Selection--;
                      // The wrap target depends on trial mode. Outside trial mode the unlock item
                      // is skipped, so moving up from the first item lands on index 3.
                      if(Menu_Selection == -1) {
                          if(Guide.IsTrialMode)
                              Menu_Selection = Menu_Items.Length - 1;
                          else
                              Menu_Selection = Menu_Items.Length - 2;
                      }
                      MySoundBank.PlayCue("nav");
                  } else if(Control.DPad.Down == ButtonState.Pressed && Old_Control.DPad.Down == ButtonState.Released || Control.ThumbSticks.Left.Y < 0 && Old_Control.ThumbSticks.Left.Y == 0) {
                      Menu_Selection++;
                      // Wraps past the last visible item: all five entries in trial mode, the
                      // first four otherwise.
                      if(Guide.IsTrialMode && Menu_Selection == Menu_Items.Length || !Guide.IsTrialMode && Menu_Selection == Menu_Items.Length - 1)
                          Menu_Selection = 0;
                      MySoundBank.PlayCue("nav");
                  } else if(Control.Buttons.A == ButtonState.Pressed && Old_Control.Buttons.A == ButtonState.Released) {
                      // Builds the scrolling background before fading to the help screen, which
                      // starts drawing it right away.
                      if(Menu_Items[Menu_Selection] == "Play") {
                          Back_Init();
                          FadeTo(state.Help);
                      }
                      if(Menu_Items[Menu_Selection] == "Highscores") {
                          FadeTo(state.Highscores);
                      } else if(Menu_Items[Menu_Selection] == "Music") {
                          // Toggles the volume of the Music audio category rather than stopping
                          // the cue, so the music resumes in place.
                          if(Music_Is_On) {
                              Music_Is_On = false;
                              Volume.SetVolume(0);
                          } else {
                              Music_Is_On = true;
                              Volume.SetVolume(1);
                          }
                      } else if(Menu_Items[Menu_Selection] == "See ALL our Games!") {
                          FadeTo(state.MIROVIA);
                      } else if(Menu_Items[Menu_Selection] == "Awards and Accolades") {
                          FadeTo(state.Awards);
                      } else if(Menu_Items[Menu_Selection] == "Unlock Full Game") {
                          // Opening the marketplace needs a signed-in profile that is on LIVE and
                          // allowed to buy content. Otherwise a message explains what is missing.
                          if(Gamer.SignedInGamers[(PlayerIndex)Primary_Pad] != null && Gamer.SignedInGamers[(PlayerIndex)Primary_Pad].IsSignedInToLive && Gamer.SignedInGamers[(PlayerIndex)Primary_Pad].Privileges.AllowPurchaseContent) {
                              Menu_Selection = 0;
                              MySoundBank.PlayCue("click");
                              Guide.ShowMarketplace((PlayerIndex)Primary_Pad);
                          } else {
                              Error_Call((PlayerIndex)Primary_Pad, "MESSAGE FOR PLAYER " + (Primary_Pad + 1), "A signed in gamer profile is required to unlock the full game.  A LIVE profile is also required.  There are no profiles currently signed in, or the profile is not signed in to LIVE.", new List<string>(){"Ok"}, MessageBoxIcon.Alert);
                          }
                      }
                      MySoundBank.PlayCue("click");
                  }

                  // Back or B leaves the menu for press start, clears the storage handles and sets
                  // the Back latch.
                  if(Control.Buttons.Back == ButtonState.Pressed && Old_Control.Buttons.Back == ButtonState.Released || Control.Buttons.B == ButtonState.Pressed && Old_Control.Buttons.B == ButtonState.Released) {
                      Press_Start = true;
                      StorageDeviceSelected = false;
                      Storage_Device = null;
                      Storage_Container = null;
                      Container_Result = null;
                      MySoundBank.PlayCue("click");
                      Back_Pressed = true;
                  }
              }

              void Menu_Draw() {
                  // Items are left-aligned at x 525, 40 pixels apart from y 325. The visible count
                  // drops the unlock item outside trial mode, matching Menu_Move.
                  int x = 525;
                  int increase = 40;
                  int start_Y = 325;

                  int count;
                  if(Guide.IsTrialMode)
                      count = Menu_Items.Length;
                  else
                      count = Menu_Items.Length - 1;

                  for(int a = 0; a < count; a++) {
                      if(Menu_Items[a] == "Music") {
                          if(Music_Is_On)
                              spriteBatch.DrawString(Font2, Menu_Items[a] + " (on)", new Vector2(x, a * increase + start_Y + 4), new Color(225, 225, 225), 0, new Vector2(0, Font2.MeasureString("0").Y / 2), 1f, SpriteEffects.None, 0);
                          else
                              spriteBatch.DrawString(Font2, Menu_Items[a] + " (off)", new Vector2(x, a * increase + start_Y + 4), new Color(225, 225, 225), 0, new Vector2(0, Font2.MeasureString("0").Y / 2), 1f, SpriteEffects.None, 0);
                      } else
                          spriteBatch.DrawString(Font2, Menu_Items[a], new Vector2(x, a * increase + start_Y + 4), new Color(225, 225, 225), 0, new Vector2(0, Font2.MeasureString("0").Y / 2), 1f, SpriteEffects.None, 0);
                      // The pointer sits 5 pixels left of the selected item and bobs by one pixel
                      // with the sine of Pulse.
                      if(a == Menu_Selection)
                          spriteBatch.Draw(image_menu_pointer, new Vector2(x - image_menu_pointer.Width - 5 + (float)Math.Sin(Pulse), a * increase + start_Y - image_menu_pointer.Height / 2), Color.White);
                  }
              }
#endregion

#region HELP
              /// <summary>
              /// One buffer, filled each frame by MediaPlayer.GetVisualizationData and read by
              /// Doctor_Mouth.
              /// </summary>
              Microsoft.Xna.Framework.Media.VisualizationData Vis = new Microsoft.Xna.Framework.Media.VisualizationData();
              void Help_Nav() {
                  Control = GamePad.GetState((PlayerIndex)Primary_Pad);

                  // PlayPosition.Seconds is the seconds part of the position, not the total. Past
                  // 25 of them, the meter slides in once.
                  if(!Show_Cooties_Bar && Microsoft.Xna.Framework.Media.MediaPlayer.PlayPosition.Seconds > 25) {
                      Show_Cooties_Bar = true;
                      Bar_X_Target = 128;
                      MySoundBank.PlayCue("slide1");
                  }

                  // Visualization is read before Doctor_Mouth, so the mouth follows this frame's
                  // audio.
                  Microsoft.Xna.Framework.Media.MediaPlayer.GetVisualizationData(Vis);
                  Doctor_Mouth();

                  Back_Move();

                  // Starts the intro song after the 20-frame delay set by Init_Title.
                  if(Intro_Wait > 0) {
                      Intro_Wait--;
                      if(Intro_Wait <= 0)
                          Microsoft.Xna.Framework.Media.MediaPlayer.Play(Intro);
                  }

                  // A skips the intro: it stops the song, makes sure the meter is on its way in,
                  // and fades to play.
                  if(Control.Buttons.A == ButtonState.Pressed && Old_Control.Buttons.A == ButtonState.Released) {
                      if(Microsoft.Xna.Framework.Media.MediaPlayer.State == Microsoft.Xna.Framework.Media.MediaState.Playing)
                          Microsoft.Xna.Framework.Media.MediaPlayer.Stop();
                      if(Bar_X_Target != 128) {
                          Bar_X_Target = 128;
                          MySoundBank.PlayCue("slide1");
                      }
                      FadeTo(state.Play);
                      MySoundBank.PlayCue("click");
                  }

                  if(Control.Buttons.Back == ButtonState.Pressed && Old_Control.Buttons.Back == ButtonState.Released || Control.Buttons.B == ButtonState.Pressed && Old_Control.Buttons.B == ButtonState.Released) {
                      FadeTo(state.Title);
                      MySoundBank.PlayCue("click");
                  }
              }

              void Help_Draw() {
                  Back_Draw();

                  spriteBatch.Draw(image_doctor_background, new Vector2(640, 360), null, Color.White, 0, new Vector2(image_doctor_background.Width / 2, image_doctor_background.Height / 2), 1f, SpriteEffects.None, 0f);
                  spriteBatch.Draw(image_frame, new Vector2(640, 360), null, Color.White, 0, new Vector2(image_frame.Width / 2, image_frame.Height / 2), 1f, SpriteEffects.None, 0f);
                  spriteBatch.Draw(image_doctor, new Vector2(640, 360), null, Color.White, 0, new Vector2(image_doctor.Width / 2, image_doctor.Height / 2), 1f, SpriteEffects.None, 0f);
                  // The mouth is stretched only vertically, by the mouth value clamped to 0.1
                  // through 1, so it never fully closes.
                  spriteBatch.Draw(image_mouth, new Vector2(640, 360) + new Vector2(11, -72), null, Color.White, 0f, new Vector2(image_mouth.Width / 2, image_mouth.Height / 2), new Vector2(1f, MathHelper.Clamp(Doctor.Mouth, 0.1f, 1f)), SpriteEffects.None, 0f);

                  if(Show_Cooties_Bar)
                      Draw_Cooties_Bar();

                  spriteBatch.Draw(image_skip, new Vector2(1152 - image_skip.Width, 648 - image_skip.Height), null, Color.White, 0, Vector2.Zero, 1f, SpriteEffects.None, 0f);
              }
#endregion

#region PLAY

              void Play_Nav() {
                  Control = GamePad.GetState((PlayerIndex)Primary_Pad);

                  // A disconnected pad raises a message. Update skips this method while the
                  // message is up, so it shows once, and again only if the pad is still missing
                  // after it closes.
                  if(!Control.IsConnected)
                      Error_Call((PlayerIndex)Primary_Pad, "GAMEPAD " + (Primary_Pad + 1) + " DISCONNECTED", "Your Xbox 360 Gamepad has become disconnected!", new List<string>() {"Ok"}, MessageBoxIcon.Alert);

                  if(Pause) {
                      // Start or B resumes. Copying Control into Old_Control first makes the same
                      // B press read as held for the rest of this frame, so Text_Move cannot also
                      // take it as choosing option B.
                      if(Control.Buttons.Start == ButtonState.Pressed && Old_Control.Buttons.Start == ButtonState.Released || Control.Buttons.B == ButtonState.Pressed && Old_Control.Buttons.B == ButtonState.Released) {
                          Old_Control = Control;
                          UnPause_Game();
                          MySoundBank.PlayCue("click");
                      } else if(Control.Buttons.A == ButtonState.Pressed && Old_Control.Buttons.A == ButtonState.Released) {
                          // A toggles the pause video between silent and full volume.
                          if(player.Volume == 1)
                              player.Volume = 0;
                          else
                              player.Volume = 1;
                          MySoundBank.PlayCue("click");
                      }
                      // Drives the blinking PAUSE caption: shown for 15 frames of each 31.
                      Pause_Counter++;
                      if(Pause_Counter > 30)
                          Pause_Counter = 0;
                  } else {
                      // Start pauses the music and voice cues and starts the pause-screen video.
                      if(Control.Buttons.Start == ButtonState.Pressed && Old_Control.Buttons.Start == ButtonState.Released) {
                          Pause_Game();
                          MySoundBank.PlayCue("click");
                        player.Play(video);
                        
                      }
                  }

                  if(!Pause) {
                      // Nothing below runs while paused, so meter easing, shake and section timers
                      // all hold still.
                      Back_Move();

                      if(Minigame.Active)
                          Minigame_Move();
                      else {
                          // Trial builds stop at section 28 once its choice is up. This is
                          // detected by comparing Text_A with that section's first option, so
                          // editing that option in Flow must be matched here and in Draw. A opens
                          // the marketplace when possible and B returns to the title.
                          if(Guide.IsTrialMode && Section.Number == 28 && Text.Text_A == "Let me throw that coffee out and we'll get going.") {
                              if(Control.Buttons.A == ButtonState.Pressed && Old_Control.Buttons.A == ButtonState.Released) {
                                  if(Gamer.SignedInGamers[(PlayerIndex)Primary_Pad] != null && Gamer.SignedInGamers[(PlayerIndex)Primary_Pad].IsSignedInToLive && Gamer.SignedInGamers[(PlayerIndex)Primary_Pad].Privileges.AllowPurchaseContent) {
                                      Menu_Selection = 0;
                                      MySoundBank.PlayCue("click");
                                      Guide.ShowMarketplace((PlayerIndex)Primary_Pad);
                                  } else {
                                      Error_Call((PlayerIndex)Primary_Pad, "MESSAGE FOR PLAYER " + (Primary_Pad + 1), "A signed in gamer profile is required to unlock the full game.  A LIVE profile is also required.  There are no profiles currently signed in, or the profile is not signed in to LIVE.", new List<string>(){"Ok"}, MessageBoxIcon.Alert);
                                  }
                              }
                              if(Control.Buttons.B == ButtonState.Pressed && Old_Control.Buttons.B == ButtonState.Released) {
                                  FadeTo(state.Title);
                              }
                          } else {
                              // After a hit, section progress waits for the hit cue to finish,
                              // then a losing hit fades to the title.
                              if(!Section.Just_Got_Cooties) {
                                  // Counts down the 30-frame pause before the section's voice cue.
                                  // Section 59 also starts the win song.
                                  if(Section.Wait_To_Play > 0) {
                                      Section.Wait_To_Play--;

                                      if(Section.Wait_To_Play <= 0) {
                                          Say(Section.Number.ToString());
                                          if(Section.Number == 59)
                                              Microsoft.Xna.Framework.Media.MediaPlayer.Play(Win);
                                      }
                                  } else if(Section.Frame < Stat[Section.Number].Count - 1) {
                                      // Advances to the next image every Interval frames,
                                      // cross-fading and picking a new drift each time.
                                      Section.Counter++;
                                      if(Section.Counter >= Section.Interval) {
                                          Fade_Screens();
                                          Section.Frame++;
                                          New_Direction();
                                      }
                                  } else {
                                      // After the last image, the prompt waits for the voice cue
                                      // to end. Because Text is active until answered, the prompt
                                      // is built only once.
                                      if(!VO.IsPlaying && !Text.Active) {
                                          // Section 60 is tested first, so Flow, which has no
                                          // entry 60, is never indexed with it.
                                          if(Section.Number == 60 || Flow[Section.Number].Option_A == null) {
                                              if(Section.Number == 60)
                                                  Text = new text("The End...?     Yeah, it's the end.");
                                              else {
                                                  Text = new text("Continue");
                                                  MySoundBank.PlayCue("slide2");
                                              }
                                          } else {
                                              if(Flow[Section.Number].Option_A != "BATTLE") {
                                                  Text = new text(Flow[Section.Number].Option_A, Flow[Section.Number].Option_B);
                                                  MySoundBank.PlayCue("slide2");
                                              } else {
                                                  // Starts the button-mash minigame. Its target rises
                                                  // 20 pixels per battle, from 340 at section 13 to
                                                  // 240 at section 44. Starting from 500 at 5 pixels
                                                  // per press, 240 takes 53 presses against the first
                                                  // battle's 33. The meter and syringe are parked off
                                                  // screen and the music switches to the panic cue.
                                                  Minigame.Active = true;
                                                  if(Section.Number == 13)
                                                      Minigame = new minigame(340);
                                                  if(Section.Number == 19)
                                                      Minigame = new minigame(320);
                                                  if(Section.Number == 25)
                                                      Minigame = new minigame(300);
                                                  if(Section.Number == 34)
                                                      Minigame = new minigame(280);
                                                  if(Section.Number == 41)
                                                      Minigame = new minigame(260);
                                                  if(Section.Number == 44)
                                                      Minigame = new minigame(240);
                                                  Bar_X_Target = -102;
                                                  Shot_X_Target = 1280;
                                                  Music.Stop(AudioStopOptions.Immediate);
                                                  Music = MySoundBank.GetCue("panic");
                                                  Music.Play();
                                                  MySoundBank.PlayCue("slide1");
                                              }
                                          }
                                      }
                                  }
                                  // The image drifts while more images remain or the voice plays,
                                  // and stops once the section waits for input.
                                  if(Section.Frame < Stat[Section.Number].Count - 1 || VO.IsPlaying)
                                      Section.Position += Section.Direction;
                              } else {
                                  if(!VO.IsPlaying) {
                                      Section.Just_Got_Cooties = false;
                                      if(Lose)
                                          FadeTo(state.Title);
                                  }
                              }
                              // These run whether or not the section is waiting: the doctor
                              // slides, the minigame pieces fade out, and the cross-fade counters
                              // climb to Fade_Max.
                              Doctor_Move();
                              if(Minigame.Fade > 0)
                                  Minigame.Fade--;
                              if(Section.Fade_Old < Section.Fade_Max)
                                  Section.Fade_Old++;
                              if(Section.Fade_New < Section.Fade_Max)
                                  Section.Fade_New++;
                              // In section 59, the doctor's mouth follows the win song.
                              if(Section.Number == 59) {
                                  Microsoft.Xna.Framework.Media.MediaPlayer.GetVisualizationData(Vis);
                                  Doctor_Mouth();
                              }
                              Shot_Listen();
                              Text_Move();
                          }
                      }
                      // The meter and syringe ease toward their targets even during the minigame,
                      // so a hit from a lost battle shows at once.
                      Cooties += (Cooties_Target - Cooties) / 10;
                      Shot_X += (Shot_X_Target - Shot_X) / 5;
                      Flash++;
                      if(Flash >= 6)
                          Flash = 0;
                      // The counter drops before it is tested, so a 30-frame shake gives 29 frames
                      // of random offset.
                      if(Shake_Counter > 0)
                          Shake_Counter--;
                      if(Shake_Counter > 0)
                          Shake = new Vector2(MyMath.GetRandomInteger(-5, 5), MyMath.GetRandomInteger(-5, 5));
                      else
                          Shake = Vector2.Zero;

                      // Sections 1 and 60 stop any song still playing, such as the intro or the
                      // win song.
                      if((Section.Number == 1 || Section.Number == 60) && Microsoft.Xna.Framework.Media.MediaPlayer.State == Microsoft.Xna.Framework.Media.MediaState.Playing)
                          Microsoft.Xna.Framework.Media.MediaPlayer.Stop();

                      // Sections 0 to 3 form an opening that A skips straight to section 4, as
                      // long as no prompt is showing.
                      if(!Text.Active && Section.Number <= 3) {
                          if(Control.Buttons.A == ButtonState.Pressed && Old_Control.Buttons.A == ButtonState.Released) {
                              Fade_Screens();
                              Section.Number = 4;
                              Init_Section();
                              MySoundBank.PlayCue("click");
                          }
                      }
                  }

                  // Back asks whether to quit. Error_Show reads the answer by the WARNING title,
                  // and its second button returns to the title.
                  if(Control.Buttons.Back == ButtonState.Pressed && Old_Control.Buttons.Back == ButtonState.Released) {
                      Error_Call((PlayerIndex)Primary_Pad, "WARNING", "QUIT GAME?", new List<string>(){"Keep Playing", "Return To Title Screen"}, MessageBoxIcon.Warning);
                      MySoundBank.PlayCue("click");
                  }
              }

              void Play_Draw() {
                  if(!Pause) {
                      Back_Draw();

                      // Section 59 shows the full-size doctor on the backdrop; its frame takes the
                      // hit tint and fades in.
                      if(Section.Number == 59) {
                          spriteBatch.Draw(image_doctor_background, new Vector2(640, 360), null, Color.White, 0, new Vector2(image_doctor_background.Width / 2, image_doctor_background.Height / 2), 1f, SpriteEffects.None, 0);
                          spriteBatch.Draw(image_frame, new Vector2(640, 360), null, Color.Lerp(Color.White, Color.Red, Shake_Counter / 30f) * MathHelper.Lerp(0, 1, Section.Fade_New / Section.Fade_Max), 0, new Vector2(image_frame.Width / 2, image_frame.Height / 2), 1f, SpriteEffects.None, 0);
                          spriteBatch.Draw(image_doctor, new Vector2(640, 360), null, Color.White, 0, new Vector2(image_doctor.Width / 2, image_doctor.Height / 2), 1f, SpriteEffects.None, 0);
                          spriteBatch.Draw(image_mouth, new Vector2(640, 360) + new Vector2(11, -72), null, Color.White, 0, new Vector2(image_mouth.Width / 2, image_mouth.Height / 2), new Vector2(1f, MathHelper.Clamp(Doctor.Mouth, 0.1f, 1f)), SpriteEffects.None, 0);
                      } else {
                          // The current image and its frame are drawn at the drifting position
                          // plus shake, tinted red by the shake and faded in by Fade_New.
                          spriteBatch.Draw(image_screen[Stat[Section.Number][Section.Frame]], Section.Position + Shake, null, Color.Lerp(Color.White, Color.Red, Shake_Counter / 30f) * MathHelper.Lerp(0, 1, Section.Fade_New / Section.Fade_Max), 0, new Vector2(image_screen[Stat[Section.Number][Section.Frame]].Width / 2, image_screen[Stat[Section.Number][Section.Frame]].Height / 2), 1f, SpriteEffects.None, 0);
                          spriteBatch.Draw(image_frame, Section.Position + Shake, null, Color.Lerp(Color.White, Color.Red, Shake_Counter / 30f) * MathHelper.Lerp(0, 1, Section.Fade_New / Section.Fade_Max), 0, new Vector2(image_frame.Width / 2, image_frame.Height / 2), 1f, SpriteEffects.None, 0);
                      }
                      // The captured outgoing image is drawn on top and fades out by Fade_Old. It
                      // is null until the first transition of a run.
                      if(Section.Old_Screen != null) {
                          spriteBatch.Draw(Section.Old_Screen, Section.Old_Position, null, Color.White * MathHelper.Lerp(1, 0, Section.Fade_Old / Section.Fade_Max), 0, new Vector2(Section.Old_Screen.Width / 2, Section.Old_Screen.Height / 2), 1f, SpriteEffects.None, 0);
                          spriteBatch.Draw(image_frame, Section.Old_Position, null, Color.White * MathHelper.Lerp(1, 0, Section.Fade_Old / Section.Fade_Max), 0, new Vector2(image_frame.Width / 2, image_frame.Height / 2), 1f, SpriteEffects.None, 0);
                      }

                      Minigame_Draw();

                      Doctor_Draw();
                      Shot_Draw();

                      if(!Text.Active && Section.Number <= 3)
                          spriteBatch.Draw(image_skip, new Vector2(1152 - image_skip.Width, 648 - image_skip.Height), null, Color.White, 0, Vector2.Zero, 1f, SpriteEffects.None, 0f);
                  } else if(!Guide_Paused) {
                      // A new frame is taken while the video is not stopped. When it stops, the
                      // last frame stays in videoTexture.
                      if(player.State != MediaState.Stopped)
                            videoTexture = player.GetTexture();

                      if (videoTexture != null)
                            spriteBatch.Draw(videoTexture, new Vector2(640, 360), null, Color.White, 0f,
                            new Vector2(videoTexture.Width / 2, videoTexture.Height / 2),
                             1f, SpriteEffects.None, 0f);

                      // Pause controls are laid out along the bottom edge of the video, at 360
                      // plus half its height.
                      spriteBatch.Draw(image_mirovia_bar, new Vector2(640 - image_mirovia_bar.Width / 2, 360 + (videoTexture.Height / 2) - image_mirovia_bar.Height / 2), Color.White);
                      if(Pause_Counter < 15)
                          spriteBatch.DrawString(Font, "PAUSE", new Vector2(640 - Font.MeasureString("PAUSE").X / 2, 360 + (videoTexture.Height / 2) - Font.MeasureString("0").Y / 2 + 2), Color.Yellow, 0, Vector2.Zero, 1f, SpriteEffects.None, 0);
                      spriteBatch.Draw(image_control_b, new Vector2(1152 - image_control_b.Width, 360 + (videoTexture.Height / 2) - image_control_b.Height / 2), Color.White);
                      spriteBatch.DrawString(Font, "RETURN TO GAME", new Vector2(1152 - image_control_b.Width - 5 - Font.MeasureString("RETURN TO GAME").X, 360 + (videoTexture.Height / 2) - Font.MeasureString("0").Y / 2 + 2), Color.White, 0, Vector2.Zero, 1f, SpriteEffects.None, 0);
                      spriteBatch.Draw(image_control_back, new Vector2(128, 360 + (videoTexture.Height / 2) - image_control_back.Height / 2), Color.White);
                      spriteBatch.DrawString(Font, "QUIT GAME", new Vector2(128 + image_control_back.Width + 5, 360 + (videoTexture.Height / 2) - Font.MeasureString("0").Y / 2 + 2), Color.White, 0, Vector2.Zero, 1f, SpriteEffects.None, 0);
                      spriteBatch.Draw(image_video_title, new Vector2(640, 72), null, Color.White, 0f, new Vector2(image_video_title.Width / 2, 0), 1f, SpriteEffects.None, 0f);

                      spriteBatch.Draw(image_control_a, new Vector2(128 + image_control_a.Width / 2, 72 + image_control_a.Height / 2), null, Color.White, 0f, new Vector2(image_control_a.Width / 2, image_control_a.Height / 2), 1f, SpriteEffects.None, 0f);
                      if(player.Volume == 0)
                          spriteBatch.Draw(image_volume0, new Vector2(128 + image_control_a.Width + 5, 72 + image_control_a.Height / 2), null, Color.White, 0f, new Vector2(0, image_volume0.Height / 2), 1f, SpriteEffects.None, 0f);
                      else
                          spriteBatch.Draw(image_volume1, new Vector2(128 + image_control_a.Width + 5, 72 + image_control_a.Height / 2), null, Color.White, 0f, new Vector2(0, image_volume1.Height / 2), 1f, SpriteEffects.None, 0f);

                  }
              }

              /// <summary>
              /// Pauses the music and voice cues only if they are playing, so UnPause_Game resumes
              /// only what was paused.
              /// </summary>
              void Pause_Game() {
                  if(Music.IsPlaying)
                      Music.Pause();
                  if(VO.IsPlaying)
                      VO.Pause();
                  Pause = true;
              }

              /// <summary>
              /// Resumes paused cues, clears both pause flags and stops the pause video.
              /// </summary>
              void UnPause_Game() {
                  if(Music.IsPaused)
                      Music.Resume();
                  if(VO.IsPaused)
                      VO.Resume();
                  Pause = false;
                  Guide_Paused = false;
                  // Stopping here means the next pause starts the video over from the beginning.
                  player.Stop();
              }
              
#endregion

#region Draw_Cooties_Bar

              /// <summary>
              /// The meter is 50 by 425 pixels between y 72 and 497, and its caps are centred at
              /// 284.5, the middle of that span. Red fills upward by Cooties: at one third, the
              /// fill starts at y 355 and is 141 pixels tall. The syringe sits 5 pixels above the
              /// text bar at Shot_X.
              /// </summary>
              void Draw_Cooties_Bar() {
                  spriteBatch.Draw(image_bar_bottom, new Vector2((int)Bar_X + 25, 284.5f), null, Color.White, 0f, new Vector2(image_bar_bottom.Width / 2, image_bar_bottom.Height / 2), 1f, SpriteEffects.None, 0f);
                  spriteBatch.Draw(image_box, new Rectangle((int)Bar_X, 72, 50, 425), new Color(64, 0, 0));
                  spriteBatch.Draw(image_box, new Rectangle((int)Bar_X, (int)MathHelper.Lerp(497, 72, Cooties), 50, (int)MathHelper.Lerp(0, 425, Cooties)), Color.Red);
                  spriteBatch.Draw(image_bar_top, new Vector2((int)Bar_X + 25, 284.5f), null, Color.White, 0f, new Vector2(image_bar_top.Width / 2, image_bar_top.Height / 2), 1f, SpriteEffects.None, 0f);
                  spriteBatch.Draw(image_seringe, new Vector2(Shot_X, 648 - image_text_bar.Height - 5 - image_seringe.Height), null, Color.White, 0, Vector2.Zero, 1f, SpriteEffects.None, 0);
              }
#endregion

#region MIROVIA

              /// <summary>
              /// Runs at full black each time the carousel is entered and loads all sixty covers.
              /// The LOADING text in Draw covers this stall.
              /// </summary>
              void MIROVIA_Init() {
                  image_mirovia_back = Content.Load<Texture2D>("MIROVIA/mirovia_back");
                  image_mirovia_controls = Content.Load<Texture2D>("MIROVIA/mirovia_controls");
                  image_mirovia_arrow = Content.Load<Texture2D>("MIROVIA/mirovia_arrow");

                  for(int a = 0; a < image_covers.Length; a++)
                      image_covers[a] = Content.Load<Texture2D>("MIROVIA/cover (" + a + ")");

                  // Selection starts in the middle of the list.
                  MIROVIA.Image = image_covers.Length / 2;
                  // Thumbnail slot width from integer division: 1152 / 60 = 19 pixels.
                  MIROVIA.Width = 1152 / image_covers.Length;
                  // Thumbnail scale that would shrink a 1280-pixel-wide cover to one 19-pixel
                  // slot.
                  MIROVIA.Scale = MIROVIA.Width / 1280f;
              }

              /// <summary>
              /// A move spans Duration_Max pixels. Each frame takes |Move_Speed| off the remaining
              /// duration and adds Move_Speed to the offset. When the duration hits exactly zero,
              /// the selection steps and the offset resets, which requires Duration_Max to be a
              /// multiple of both speeds.
              /// </summary>
              void MIROVIA_Nav() {
                  Control = GamePad.GetState((PlayerIndex)Primary_Pad);

                  if(MIROVIA.Move_Duration > 0) {
                      MIROVIA.Move_Duration -= Math.Abs(MIROVIA.Move_Speed);
                      MIROVIA.Move_Amount += MIROVIA.Move_Speed;
                      if(MIROVIA.Move_Duration == 0) {
                          // A negative speed slides the row left and selects the next cover,
                          // wrapping from the last to the first. A positive speed selects the
                          // previous one.
                          if(MIROVIA.Move_Speed < 0) {
                              MIROVIA.Image++;
                              if(MIROVIA.Image > image_covers.Length - 1)
                                  MIROVIA.Image = 0;
                          } else {
                              MIROVIA.Image--;
                              if(MIROVIA.Image < 0)
                                  MIROVIA.Image = image_covers.Length - 1;
                          }
                          MIROVIA.Move_Amount = 0;
                      }
                  } else
                      MIROVIA.Move_Amount = 0;

                  // The D-pad and stick start a move only when no move or zoom animation is
                  // running. There is no edge check, so holding steps continuously.
                  if(Control.DPad.Left == ButtonState.Pressed) {
                      if(MIROVIA.Zoom_Timer == 0 && MIROVIA.Move_Duration == 0) {
                          MIROVIA.Move_Duration = MIROVIA.Duration_Max;
                          MIROVIA.Move_Speed = MIROVIA.Speed_Dpad;
                          MIROVIA.Move_Amount = 0;
                          MySoundBank.PlayCue("nav");
                      }
                  } else if(Control.DPad.Right == ButtonState.Pressed) {
                      if(MIROVIA.Zoom_Timer == 0 && MIROVIA.Move_Duration == 0) {
                          MIROVIA.Move_Duration = MIROVIA.Duration_Max;
                          MIROVIA.Move_Speed = -MIROVIA.Speed_Dpad;
                          MIROVIA.Move_Amount = 0;
                          MySoundBank.PlayCue("nav");
                      }
                  } else if(Control.ThumbSticks.Left.X != 0) {
                      if(MIROVIA.Zoom_Timer == 0 && MIROVIA.Move_Duration == 0) {
                          if(Control.ThumbSticks.Left.X < 0) {
                              MIROVIA.Move_Duration = MIROVIA.Duration_Max;
                              MIROVIA.Move_Speed = MIROVIA.Speed_LS;
                              MIROVIA.Move_Amount = 0;
                              MySoundBank.PlayCue("nav");
                          }
                          if(Control.ThumbSticks.Left.X > 0) {
                              MIROVIA.Move_Duration = MIROVIA.Duration_Max;
                              MIROVIA.Move_Speed = -MIROVIA.Speed_LS;
                              MIROVIA.Move_Amount = 0;
                              MySoundBank.PlayCue("nav");
                          }
                      }
                  } else if(Control.Buttons.Back == ButtonState.Pressed) {
                      // Back and B close the zoom first and leave for the title only when nothing
                      // is zoomed.
                      if(Old_Control.Buttons.Back == ButtonState.Released) {
                          if(MIROVIA.Move_Duration == 0 && MIROVIA.Is_Zoomed)
                              MIROVIA.Is_Zoomed = false;
                          else if(MIROVIA.Zoom_Timer == 0)
                              FadeTo(state.Title);
                          MySoundBank.PlayCue("click");
                      }
                  } else if(Control.Buttons.A == ButtonState.Pressed) {
                      // A toggles the zoomed view, but not during a move.
                      if(MIROVIA.Move_Duration == 0 && Old_Control.Buttons.A == ButtonState.Released) {
                          if(!MIROVIA.Is_Zoomed) {
                              MIROVIA.Is_Zoomed = true;
                              MIROVIA.Zoom_Timer = 0;
                          } else
                              MIROVIA.Is_Zoomed = false;
                          MySoundBank.PlayCue("click");
                      }
                  } else if(Control.Buttons.B == ButtonState.Pressed) {
                      if(Old_Control.Buttons.B == ButtonState.Released) {
                          if(MIROVIA.Move_Duration == 0 && MIROVIA.Is_Zoomed)
                              MIROVIA.Is_Zoomed = false;
                          else if(MIROVIA.Zoom_Timer == 0)
                              FadeTo(state.Title);
                          MySoundBank.PlayCue("click");
                      }
                  }

                  // The zoom timer climbs to its maximum while zoomed and falls back when not,
                  // animating both ways.
                  if(MIROVIA.Is_Zoomed) {
                      if(MIROVIA.Zoom_Timer < MIROVIA.Zoom_Timer_Max)
                          MIROVIA.Zoom_Timer++;
                  } else if(MIROVIA.Zoom_Timer > 0)
                      MIROVIA.Zoom_Timer--;
              }

              void MIROVIA_Draw() {
                  int y_big = 300;
                  int y_small = 154;        

                  spriteBatch.Draw(image_mirovia_back, Vector2.Zero, Color.White);

                  spriteBatch.Draw(image_mirovia_coin, new Vector2(640, 467), null, Color.White, MathHelper.ToRadians(Coin), new Vector2(image_mirovia_coin.Width / 2, image_mirovia_coin.Height / 2), 1f, SpriteEffects.None, 0f);
                  spriteBatch.Draw(image_mirovia_logo, new Vector2(640, 467), null, Color.White, 0, new Vector2(image_mirovia_logo.Width / 2, image_mirovia_logo.Height / 2), 1f, SpriteEffects.None, 0f);

                  spriteBatch.Draw(image_mirovia_bar, new Vector2(640 - image_mirovia_bar.Width / 2, 72), Color.White);
                  spriteBatch.DrawString(Font, Titles[MIROVIA.Image], new Vector2(640, 72 + image_mirovia_bar.Height / 2), Color.White, 0, new Vector2(Font.MeasureString(Titles[MIROVIA.Image]).X / 2, Font.MeasureString("0").Y / 2), 1f, SpriteEffects.None, 0);

                  // Covers are spaced Duration_Max apart around the selected one, shifted by the
                  // move offset. Their scale is 0.25 minus 0.0001 per pixel from centre, so a
                  // cover 500 pixels out is drawn at 0.2.
                  for(int a = 0; a < image_covers.Length; a++) {
                      // During a move, the leaving cover shrinks from 0.3 to its side scale and
                      // the arriving neighbour grows the other way, by the remaining fraction of
                      // the move.
                      if(MIROVIA.Move_Duration > 0) {
                          if(a == MIROVIA.Image)
                              spriteBatch.Draw(image_covers[a], new Vector2(640 + (a * MIROVIA.Duration_Max) - MIROVIA.Image * MIROVIA.Duration_Max + MIROVIA.Move_Amount, y_big), null, Color.White, 0, new Vector2(image_covers[a].Width / 2, image_covers[a].Height / 2), MathHelper.Lerp(0.25f - 0.0001f * Math.Abs(640 + (a * MIROVIA.Duration_Max) - MIROVIA.Image * MIROVIA.Duration_Max + MIROVIA.Move_Amount - 640), 0.3f, (float)MIROVIA.Move_Duration / MIROVIA.Duration_Max), SpriteEffects.None, 0);
                          else if(MIROVIA.Move_Amount < 0 && a == MIROVIA.Image + 1)
                              spriteBatch.Draw(image_covers[a], new Vector2(640 + (a * MIROVIA.Duration_Max) - MIROVIA.Image * MIROVIA.Duration_Max + MIROVIA.Move_Amount, y_big), null, Color.White, 0, new Vector2(image_covers[a].Width / 2, image_covers[a].Height / 2), MathHelper.Lerp(0.3f, 0.25f - 0.0001f * Math.Abs(640 + (a * MIROVIA.Duration_Max) - MIROVIA.Image * MIROVIA.Duration_Max + MIROVIA.Move_Amount - 640), (float)MIROVIA.Move_Duration / MIROVIA.Duration_Max), SpriteEffects.None, 0);
                          else if(MIROVIA.Move_Amount > 0 && a == MIROVIA.Image - 1)
                              spriteBatch.Draw(image_covers[a], new Vector2(640 + (a * MIROVIA.Duration_Max) - MIROVIA.Image * MIROVIA.Duration_Max + MIROVIA.Move_Amount, y_big), null, Color.White, 0, new Vector2(image_covers[a].Width / 2, image_covers[a].Height / 2), MathHelper.Lerp(0.3f, 0.25f - 0.0001f * Math.Abs(640 + (a * MIROVIA.Duration_Max) - MIROVIA.Image * MIROVIA.Duration_Max + MIROVIA.Move_Amount - 640), (float)MIROVIA.Move_Duration / MIROVIA.Duration_Max), SpriteEffects.None, 0);
                          else
                              spriteBatch.Draw(image_covers[a], new Vector2(640 + (a * MIROVIA.Duration_Max) - MIROVIA.Image * MIROVIA.Duration_Max + MIROVIA.Move_Amount, y_big), null, Color.White, 0, new Vector2(image_covers[a].Width / 2, image_covers[a].Height / 2), 0.25f - 0.0001f * Math.Abs(640 + (a * MIROVIA.Duration_Max) - MIROVIA.Image * MIROVIA.Duration_Max + MIROVIA.Move_Amount - 640), SpriteEffects.None, 0);
                      } else
                          spriteBatch.Draw(image_covers[a], new Vector2(640 + (a * MIROVIA.Duration_Max) - MIROVIA.Image * MIROVIA.Duration_Max + MIROVIA.Move_Amount, y_big), null, Color.White, 0, new Vector2(image_covers[a].Width / 2, image_covers[a].Height / 2), 0.25f - 0.0001f * Math.Abs(640 + (a * MIROVIA.Duration_Max) - MIROVIA.Image * MIROVIA.Duration_Max + MIROVIA.Move_Amount - 640), SpriteEffects.None, 0);
                  }

                  // The selected cover is redrawn at 0.3 on top of the row when still. During a
                  // move, the arriving cover is redrawn on top instead, with its index wrapped at
                  // both ends.
                  if(MIROVIA.Move_Duration == 0)
                      spriteBatch.Draw(image_covers[MIROVIA.Image], new Vector2(640, y_big), null, Color.White, 0, new Vector2(image_covers[MIROVIA.Image].Width / 2, image_covers[MIROVIA.Image].Height / 2), 0.3f, SpriteEffects.None, 0);
                  else {
                      int image;
                      if(MIROVIA.Move_Speed < 0)
                          image = MIROVIA.Image + 1;
                      else
                          image = MIROVIA.Image - 1;
                      if(image < 0)
                          image = image_covers.Length - 1;
                      if(image > image_covers.Length - 1)
                          image = 0;
                      spriteBatch.Draw(image_covers[image], new Vector2(640 + (image * MIROVIA.Duration_Max) - MIROVIA.Image * MIROVIA.Duration_Max + MIROVIA.Move_Amount, y_big), null, Color.White, 0, new Vector2(image_covers[image].Width / 2, image_covers[image].Height / 2), MathHelper.Lerp(0.3f, 0.25f - 0.0001f * Math.Abs(640 + (image * MIROVIA.Duration_Max) - MIROVIA.Image * MIROVIA.Duration_Max + MIROVIA.Move_Amount - 640), (float)MIROVIA.Move_Duration / MIROVIA.Duration_Max), SpriteEffects.None, 0);
                  }

                  // Thumbnail strip from x 64, one 19-pixel slot per cover, with the arrow under
                  // the selected slot's centre.
                  for(int a = 0; a < image_covers.Length; a++) {
                      spriteBatch.Draw(image_covers[a], new Vector2(64 + a * MIROVIA.Width, y_small), null, Color.White, 0, new Vector2(0, image_covers[a].Height / 2), MIROVIA.Scale, SpriteEffects.None, 0);
                  }

                  spriteBatch.Draw(image_mirovia_arrow, new Vector2(64 + (image_covers[0].Width / 2) * MIROVIA.Scale + MIROVIA.Image * MIROVIA.Width, y_small + (image_covers[0].Height / 2) * MIROVIA.Scale), null, Color.LightGreen, 0f, new Vector2(image_mirovia_arrow.Width / 2, 0), 1f, SpriteEffects.None, 0f);
                  spriteBatch.Draw(image_mirovia_controls, new Vector2(640, 648 - image_mirovia_controls.Height), null, Color.White, 0f, new Vector2(image_mirovia_controls.Width / 2, 0), 1f, SpriteEffects.None, 0f);
                  spriteBatch.Draw(image_control_back, new Vector2(1152 - image_control_back.Width, 648 - image_control_back.Height / 2), null, Color.White, 0, new Vector2(0, image_control_back.Height / 2), 1f, SpriteEffects.None, 0);
                  spriteBatch.DrawString(Font, "BACK", new Vector2(1152 - image_control_back.Width - 5 - Font.MeasureString("BACK").X * 0.75f, 648 - image_control_back.Height / 2 + 2), Color.White, 0, new Vector2(0, Font.MeasureString("0").Y / 2), 0.75f, SpriteEffects.None, 0);

                  // The zoomed cover moves from the row to screen centre and grows from 0.3 to
                  // full size with the zoom timer.
                  if(MIROVIA.Zoom_Timer > 0)
                      spriteBatch.Draw(image_covers[MIROVIA.Image], Vector2.Lerp(new Vector2(640, y_big), new Vector2(640, 360), MIROVIA.Zoom_Timer / MIROVIA.Zoom_Timer_Max), null, Color.White, 0, new Vector2(image_covers[MIROVIA.Image].Width / 2, image_covers[MIROVIA.Image].Height / 2), MathHelper.Lerp(0.3f, 1f, MIROVIA.Zoom_Timer / MIROVIA.Zoom_Timer_Max), SpriteEffects.None, 0);
              }
#endregion

#region Awards

              void Awards_Nav() {
                  Control = GamePad.GetState((PlayerIndex)Primary_Pad);

                  // Scrolling is enabled only when the lines are taller than the 576-pixel area
                  // from y 72 to 648. A full stick moves the text 10 pixels per frame, and the
                  // clamp stops it when the last line reaches the bottom of that area.
                  if(Comments.Length * 28 > 576) {
                      Award_Y += Control.ThumbSticks.Left.Y * 10;
                      Award_Y = MathHelper.Clamp(Award_Y, -28 * Comments.Length + 576, 0);
                  }

                  if(Control.Buttons.Back == ButtonState.Pressed && Old_Control.Buttons.Back == ButtonState.Released || Control.Buttons.B == ButtonState.Pressed && Old_Control.Buttons.B == ButtonState.Released) {
                      FadeTo(state.Title);
                      MySoundBank.PlayCue("click");
                  }
              }

              void Awards_Draw() {

                  // Lines are placed from y 72 plus the scroll offset, and those off the top are
                  // skipped.
                  for(int a = 0; a < Comments.Length; a++)
                      if(72 + (a * 28) + Award_Y > 0 && 72 + (a * 28) + Award_Y < 1280)
                          spriteBatch.DrawString(Font, Comments[a], new Vector2(128 + image_control_left_stick.Width / 2 + 15, 72 + (a * 28) + Award_Y), Color.White, 0, Vector2.Zero, 0.65f, SpriteEffects.None, 0);

                  // Arrows show when there is more text above or below the visible area.
                  if(Award_Y < 0)
                      spriteBatch.Draw(image_menu_pointer, new Vector2(128, 72), null, Color.White, MathHelper.ToRadians(-90), new Vector2(image_menu_pointer.Width / 2, image_menu_pointer.Height / 2), 1f, SpriteEffects.None, 0);
                  if(Comments.Length * 28 + Award_Y > 576)
                      spriteBatch.Draw(image_menu_pointer, new Vector2(128, 648), null, Color.White, MathHelper.ToRadians(90), new Vector2(image_menu_pointer.Width / 2, image_menu_pointer.Height / 2), 1f, SpriteEffects.None, 0);

                  // The stick icon is nudged opposite to the stick's vertical value, up to 10
                  // pixels.
                  if(Comments.Length * 28 > 576)
                      spriteBatch.Draw(image_control_left_stick, new Vector2(128, 360 + Control.ThumbSticks.Left.Y * -10), null, Color.White, 0f, new Vector2(image_control_left_stick.Width / 2, image_control_left_stick.Height / 2), 1f, SpriteEffects.None, 0f);
              }

#endregion
              
              /// <summary>
              /// Plays the sting on the first frame and fades to the title on the 120th, two
              /// seconds at 60 updates per second.
              /// </summary>
              void Splash_Nav() {
                  Splash_Counter++;
                  if(Splash_Counter == 1)
                      MySoundBank.PlayCue("dalsaza");
                  if(Splash_Counter == 120)
                      FadeTo(state.Title);
              }

              void Splash_Draw() {
                  spriteBatch.Draw(image_mirovia_coin, new Vector2(640, 360), null, Color.White, MathHelper.ToRadians(Coin), new Vector2(image_mirovia_coin.Width / 2, image_mirovia_coin.Height / 2), 1f, SpriteEffects.None, 0f);
                  spriteBatch.Draw(image_mirovia_logo, new Vector2(640, 360), null, Color.White, 0, new Vector2(image_mirovia_logo.Width / 2, image_mirovia_logo.Height / 2), 1f, SpriteEffects.None, 0f);
              }

              /// <summary>
              /// Starts a transition. Update stops handling input until FadeScreen has gone to
              /// black, switched state and come back to zero.
              /// </summary>
              void FadeTo(state next_state) {
                  TargetState = next_state;
                  Fade_Target = Fade_Speed;
              }

              /// <summary>
              /// Called from Draw, so it advances one step per drawn frame and holds while a save
              /// runs. On the way up it lands on the target, switches State, runs that state's init
              /// and sets the target to zero. On the way down it steps to zero and stays there.
              /// </summary>
              void FadeScreen() {
                  if(SaveGameRequested == 0) {
                      if(Fade < Fade_Target) {
                          Fade++;
                          if(Fade >= Fade_Target) {
                              Fade = Fade_Target;
                              State = TargetState;
                              if(State == state.MIROVIA)
                                  MIROVIA_Init();
                              if(State == state.Title)
                                  Init_Title();
                              if(State == state.Play)
                                  Init_Level();
                              if(State == state.Highscores)
                                  Highscores_Init();
                              Fade_Target = 0;
                          }
                      } else {
                          if(Fade >= Fade_Target) {
                              Fade--;
                              if(Fade <= Fade_Target)
                                  Fade = Fade_Target;
                          }
                      }
                  }
              }

              /// <summary>
              /// Resets everything for a new run: meter, shake and shot use, a fresh section,
              /// prompt, minigame and doctor. It then switches to the play music.
              /// </summary>
              void Init_Level() {
                  Pause = false;
                  Guide_Paused = false;
                  Cooties = 0;
                  Cooties_Target = 0;
                  Shake_Counter = 0;
                  Taken_Shot = false;
                  Section = new section();
                  Init_Section();
                  Text = new text();
                  Minigame = new minigame();
                  Doctor = new doctor();
                  Music.Stop(AudioStopOptions.Immediate);
                  Music = MySoundBank.GetCue("music_play");
                  Music.Play();
              }

              /// <summary>
              /// Loads all game content in one blocking step after the short wait, then sets up the
              /// game and fades to the splash.
              /// </summary>
              void Load() {
                  if(Load_Wait > 0)
                      Load_Wait--;
                  else {
                      video = Content.Load<Microsoft.Xna.Framework.Media.Video>("TEMPLATE/video");
                      image_volume0 = Content.Load<Texture2D>("TEMPLATE/volume0");
                      image_volume1 = Content.Load<Texture2D>("TEMPLATE/volume1");
                      image_video_title = Content.Load<Texture2D>("TEMPLATE/video_title");

                      image_title = Content.Load<Texture2D>("TEMPLATE/title");

                      image_box = Content.Load<Texture2D>("TEMPLATE/box");
                      image_control_left_stick = Content.Load<Texture2D>("TEMPLATE/left_stick");
                      image_control_a = Content.Load<Texture2D>("TEMPLATE/control_a");
                      image_control_b = Content.Load<Texture2D>("TEMPLATE/control_b");
                      image_control_back = Content.Load<Texture2D>("TEMPLATE/back");

                      image_menu_pointer = Content.Load<Texture2D>("TEMPLATE/menu_pointer");

                      image_mirovia_bar = Content.Load<Texture2D>("MIROVIA/mirovia_bar");
                      image_mirovia_coin = Content.Load<Texture2D>("MIROVIA/mirovia_coin");
                      image_mirovia_logo = Content.Load<Texture2D>("MIROVIA/mirovia_logo");

                      image_doctor_background = Content.Load<Texture2D>("misc/doctor_background");
                      image_doctor = Content.Load<Texture2D>("misc/doctor");
                      image_text_bar = Content.Load<Texture2D>("misc/text_bar");
                      image_hand = Content.Load<Texture2D>("misc/hand");
                      image_point = Content.Load<Texture2D>("misc/point");
                      image_target = Content.Load<Texture2D>("misc/target");
                      image_big_a = Content.Load<Texture2D>("misc/big_a");

                      image_bar_top = Content.Load<Texture2D>("misc/bar_top");
                      image_bar_bottom = Content.Load<Texture2D>("misc/bar_bottom");
                      image_mouth = Content.Load<Texture2D>("misc/mouth");
                      image_seringe = Content.Load<Texture2D>("misc/seringe");

                      image_frame = Content.Load<Texture2D>("misc/frame");
                      image_skip = Content.Load<Texture2D>("misc/skip");

                      // Starts at 1, leaving slot 0 empty, to match the image indices in Stat.
                      for(int a = 1; a < image_screen.Length; a++)
                          image_screen[a] = Content.Load<Texture2D>("screen/" + a);
                      for(int a = 0; a < image_back.Length; a++)
                          image_back[a] = Content.Load<Texture2D>("back/" + a);

                      image_divider = Content.Load<Texture2D>("back/divider");

                      Intro = Content.Load<Song>("song/intro");
                      Win = Content.Load<Song>("song/win");

                      Init_Game();
                      FadeTo(state.Splash);
                  }
              }

              /// <summary>
              /// Creates every score entry in both the live table and the save object. Turns on
              /// visualization data for the doctor's mouth and stops songs from repeating.
              /// </summary>
              void Init_Game() {
                  if(Guide.IsTrialMode)
                      I_Bought_The_Game = false;

                  for(int a = 0; a < Highscore.Score.Length; a++) {
                      Highscore.Score[a] = new score();
                      savegamedata.Scores[a] = new score();
                  }

                  Guide.NotificationPosition = NotificationPosition.BottomCenter;
                  Microsoft.Xna.Framework.Media.MediaPlayer.IsVisualizationEnabled = true;
                  Microsoft.Xna.Framework.Media.MediaPlayer.IsRepeating = false;
              }

              /// <summary>
              /// Stores a message request for Error_Show. While Error.Show is set, Update skips all
              /// state logic.
              /// </summary>
              void Error_Call(PlayerIndex player, string title, string text, List<string> buttons, MessageBoxIcon alert) {
                  Error.Player = player;
                  Error.Show = true;
                  Error.Requested = true;
                  Error.Title = title;
                  Error.Text = text;
                  Error.Buttons = buttons;
                  Error.Alert = alert;
              }

              void Error_Show() {
                  if(Error.Show) {
                      if(!Guide.IsVisible && Error.Requested) {
                          try {
                              // Opening can throw while another Guide dialog is busy. Requested
                              // then stays true and the next frame tries again.
                              Error.Result = Guide.BeginShowMessageBox(Error.Player, Error.Title, Error.Text, Error.Buttons, 0, Error.Alert, null, null);
                              Error.Requested = false;
                          } catch { }
                      }

                      // Once the box closes, its result is handled by title. WARNING reads the
                      // chosen button, where index 1 returns to the title; storage titles restart
                      // loading; all others just end the dialog.
                      if(!Error.Requested && Error.Result.IsCompleted) {
                          int? result = null;

                          if(Error.Title == "WARNING") {
                              result = Guide.EndShowMessageBox(Error.Result);
                              if(result == 1 && result != null) {
                                  Say("stop");
                                  player.Stop();
                                  FadeTo(state.Title);
                              }
                          } else if(Error.Title == "Select Storage Device" || Error.Title == "Memory Unit Removed") {
                              // The removed-memory message also hides the LOADING bar for the rest
                              // of the session.
                              if(Error.Title == "Memory Unit Removed")
                                  Error.No_Load = true;
                              DataLoaded = false;
                              StorageDeviceSelected = false;
                          } else
                              Guide.EndShowMessageBox(Error.Result);
                          Error.Show = false;
                      }
                  }
              }

              protected override void Initialize() {
                // Opens the XACT engine, wave bank and sound bank by path. The Music category is
                // kept for the volume toggle.
                MyAudioEngine = new AudioEngine("Content\\audio.xgs");
                MyWaveBank = new WaveBank(MyAudioEngine, "Content\\Wave Bank.xwb");
                MySoundBank = new SoundBank(MyAudioEngine, "Content\\Sound Bank.xsb");

                Volume = MyAudioEngine.GetCategory("Music");
                // Both cue fields start with valid cues, so the first Stop, IsPlaying or Name
                // check never meets null.
                Music = MySoundBank.GetCue("music_title");
                VO = MySoundBank.GetCue("hit");

                base.Initialize();
              }

              protected override void LoadContent() {
                  // Loads only the fonts and the upsell image here. Everything else waits for
                  // Load, so the upsell screen can show while the rest loads.
                  spriteBatch = new SpriteBatch(GraphicsDevice);
                  Font = Content.Load<SpriteFont>("TEMPLATE/Font");
                  Font2 = Content.Load<SpriteFont>("misc/Font2");

                  image_upsell = Content.Load<Texture2D>("TEMPLATE/upsell");
              }

              protected override void UnloadContent() {
                  
              }

              protected override void Update(GameTime gameTime) {
                // A pending message box is driven first. When it or the Guide is showing, the rest
                // of the frame's logic is skipped.
                if(Error.Show)
                    Error_Show();

                if(!Error.Show && !Guide.IsVisible) { 
                    // A pending save freezes all state logic for its countdown, and the write
                    // happens on the last step.
                    if(SaveGameRequested > 0) {
                        if(SaveGameRequested == 1)
                            SaveData();
                        SaveGameRequested--;
                    } else {
                        // State input runs only when no fade is in progress, so nothing can be
                        // pressed mid-transition.
                        if(Fade == 0 && Fade_Target == 0) {
                            if(State == state.Load)
                                Load();
                            else if(State == state.Splash)
                                Splash_Nav();
                            else if(State == state.Title)
                                Title_Nav();
                            else if(State == state.Help)
                                Help_Nav();
                            else if(State == state.MIROVIA)
                                MIROVIA_Nav();
                            else if(State == state.Awards)
                                Awards_Nav();
                            else if(State == state.Highscores)
                                Highscores_Nav();
                            else
                                Play_Nav();
                            Check_Profile();
                            Check_Trial_Mode();
                        }
                    }
                }
                // The coin spins only on the screens that draw it.
                if(State == state.Splash || State == state.MIROVIA) {
                    Coin++;
                    if(Coin >= 360)
                        Coin = 0;
                }
                // Opening the Guide during play pauses the game and marks the pause as Guide-made.
                // Closing the Guide resumes only such pauses, so a pause chosen by the player
                // stays.
                if(Guide.IsVisible && State == state.Play && !Pause) {
                    Guide_Paused = true;
                    Pause_Game();
                }
                if(!Guide.IsVisible && State == state.Play && Pause && Guide_Paused)
                    UnPause_Game();
                // Saved after all per-frame logic, as the reference for the next frame's press
                // checks.
                Old_Control = Control;

                Bar_X += (Bar_X_Target - Bar_X) / 5;

                // The XACT engine must be updated every frame for cues to play and stop.
                MyAudioEngine.Update();

                base.Update(gameTime);
              }
              
              protected override void Draw(GameTime gameTime) {
                  GraphicsDevice.Clear(Color.Black);

                  spriteBatch.Begin();

                  // Draws the screen for the current state, then the shared overlays on top.
                  if(State == state.Load)
                      spriteBatch.Draw(image_upsell, Vector2.Zero, Color.White);
                  else if(State == state.Splash)
                      Splash_Draw();
                  else if(State == state.Title)
                      Title_Draw();
                  else if(State == state.Help)
                      Help_Draw();
                  else if(State == state.MIROVIA)
                      MIROVIA_Draw();
                  else if(State == state.Awards)
                      Awards_Draw();
                  else if(State == state.Highscores)
                      Highscores_Draw();
                  else
                      Play_Draw();

                  // SAVING shows during a save countdown. LOADING shows after Start until data is
                  // ready, unless a removed memory unit turned it off.
                  if(Uses_Data) {
                      if(SaveGameRequested > 0) {
                          spriteBatch.Draw(image_mirovia_bar, new Vector2(640, 360), null, Color.White, 0, new Vector2(image_mirovia_bar.Width / 2, image_mirovia_bar.Height / 2), 1f, SpriteEffects.None, 0);
                          spriteBatch.DrawString(Font, "SAVING", new Vector2(640, 360), Color.White, 0, new Vector2(Font.MeasureString("SAVING").X / 2, Font.MeasureString("0").Y / 2), 1f, SpriteEffects.None, 0);
                      }

                      if(!Press_Start && !DataLoaded && !Error.No_Load) {
                          spriteBatch.Draw(image_mirovia_bar, new Vector2(640, 360), null, Color.White, 0, new Vector2(image_mirovia_bar.Width / 2, image_mirovia_bar.Height / 2), 1f, SpriteEffects.None, 0);
                          spriteBatch.DrawString(Font, "LOADING", new Vector2(640, 360), Color.White, 0, new Vector2(Font.MeasureString("LOADING").X / 2, Font.MeasureString("0").Y / 2), 1f, SpriteEffects.None, 0);
                      }
                  }

                  // The fade advances here, once per drawn frame, after the scene is drawn so the
                  // black overlay covers it.
                  FadeScreen();

                  if(Fade > 0) { 
                      // Overlay opacity is Fade divided by 15, so Fade 5 darkens the scene by one
                      // third.
                      spriteBatch.Draw(image_box, new Rectangle(0, 0, 1280, 720), Color.Black * MathHelper.Lerp(0, 1, Fade / (float)Fade_Speed));
                      // MIROVIA_Init loads 60 covers during the fade step at full black. The LOADING
                      // text appears from Fade 14 of 15, so it is visible during that stall.
                      if(Fade >= 14 && TargetState == state.MIROVIA)
                          spriteBatch.DrawString(Font, "LOADING", new Vector2(640, 360), Color.White, 0, new Vector2(Font.MeasureString("LOADING").X / 2, Font.MeasureString("0").Y / 2), 1f, SpriteEffects.None, 0);
                  }

                  // The meter and prompt bar are drawn after the fade, so they stay visible over
                  // the black while entering play.
                  if(!Pause) {
                      if(State == state.Play || TargetState == state.Play)
                          Draw_Cooties_Bar();
                      if(State == state.Play)
                          Text_Draw();
                  }

                  // The buy prompt for trial builds covers section 28's choice with a 75 percent
                  // dark layer and YES and NO controls. It uses the same test as Play_Nav.
                  if(State == state.Play && Guide.IsTrialMode && Section.Number == 28 && Text.Text_A == "Let me throw that coffee out and we'll get going.") {
                      spriteBatch.Draw(image_box, new Rectangle(0, 0, 1280, 720), Color.Black * 0.75f);
                      spriteBatch.Draw(image_mirovia_bar, new Vector2(640 - image_mirovia_bar.Width / 2, 360 - image_mirovia_bar.Height / 2), Color.White);
                      if(Pause_Counter < 15)
                          spriteBatch.DrawString(Font, "BUY GAME", new Vector2(640 - Font.MeasureString("BUY GAME").X / 2, 360 - Font.MeasureString("0").Y / 2 + 2), Color.Yellow, 0, Vector2.Zero, 1f, SpriteEffects.None, 0);
                      spriteBatch.Draw(image_control_b, new Vector2(1152 - image_control_b.Width, 360 - image_control_b.Height / 2), Color.White);
                      spriteBatch.DrawString(Font, "NO", new Vector2(1152 - image_control_b.Width - 5 - Font.MeasureString("NO").X, 360 - Font.MeasureString("0").Y / 2 + 2), Color.White, 0, Vector2.Zero, 1f, SpriteEffects.None, 0);
                      spriteBatch.Draw(image_control_a, new Vector2(128, 360 - image_control_a.Height / 2), Color.White);
                      spriteBatch.DrawString(Font, "YES", new Vector2(128 + image_control_a.Width + 5, 360 - Font.MeasureString("0").Y / 2 + 2), Color.White, 0, Vector2.Zero, 1f, SpriteEffects.None, 0);
                  }

                  spriteBatch.End();

                  base.Draw(gameTime);
              }
    }
}
