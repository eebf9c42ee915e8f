/*
 * A branching slideshow game built on XNA, run as a state machine: Update sends input to the Nav
 * method for the current State, and Draw sends rendering to the matching Draw method. Every screen
 * change goes through FadeTo and FadeScreen, which fade to black, switch State at the darkest
 * frame and run that state's init method. In Play, the Stat table sets how long each section runs
 * and which screen images it shows, and the Flow table links sections through prompts, two-way
 * choices and button-mashing minigames. Some paths add to a cooties meter, and overfilling it
 * returns the player to the title. Message boxes, the keyboard and storage are asynchronous Guide
 * calls polled every update, and game logic pauses while any of them is open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;

namespace Dont_Give_Me_Cooties
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;
        /// <summary>
        /// Control holds this update's pad reading and Old_Control the previous one; Update copies
        /// Control into Old_Control after all logic has run, so a test of Pressed now and Released
        /// before fires once per press.
        /// </summary>
        GamePadState Control;
        GamePadState Old_Control;

        #region Logic

        /// <summary>
        /// State picks which Nav and Draw methods run; TargetState is where a pending fade will
        /// land, and FadeScreen copies it into State at the darkest frame.
        /// </summary>
        state State;
        state TargetState;

        SpriteFont Font;
        SpriteFont Font2;

        /// <summary>
        /// Error queues one Guide message box at a time: Error_Call fills it in, Error_Show opens
        /// it and reads the answer, and while Show is set Update runs no game logic.
        /// </summary>
        error Error;
        /// <summary>
        /// MIROVIA keeps the cover browser's selected index, slide progress and zoom timer between
        /// updates.
        /// </summary>
        mirovia MIROVIA;
        highscore Highscore;

        /// <summary>
        /// Score1 ranks a run in the high score table and Score2 is shown in its CHAIN column.
        /// </summary>
        int Score1;
        int Score2;

        /// <summary>
        /// DataLoaded gates the title menu: it becomes true at once when Uses_Data is false, or
        /// once LoadData has read or created the save file.
        /// </summary>
        bool DataLoaded;
        StorageDevice Storage_Device;
        StorageContainer Storage_Container;
        SaveGameData savegamedata;
        /// <summary>
        /// Pending async handles for the storage device selector and the container; LoadData polls
        /// them across several updates.
        /// </summary>
        IAsyncResult Selector_Result;
        IAsyncResult Container_Result;
        /// <summary>
        /// StorageDeviceSelected means the selector has been requested, not that it has finished;
        /// LoadData uses it so the selector opens only once.
        /// </summary>
        bool StorageDeviceSelected;
        /// <summary>
        /// SaveGameRequested is a countdown in updates: while it is above zero Update runs nothing
        /// else, FadeScreen stands still and Draw shows SAVING, and the save itself happens when it
        /// reaches 1.
        /// </summary>
        int SaveGameRequested;
        String File_Name;

        /// <summary>
        /// Volume is the XACT Music category, so the menu's Music toggle silences every cue in that
        /// category at once.
        /// </summary>
        AudioCategory Volume;
        AudioEngine MyAudioEngine;
        WaveBank MyWaveBank;
        SoundBank MySoundBank;
        Cue Music;

        /// <summary>
        /// image_covers and Titles are parallel arrays indexed by MIROVIA.Image, so both must hold
        /// the same number of entries, 56 each.
        /// </summary>
        Texture2D[] image_covers;
        String[] Titles;
        /// <summary>
        /// Each entry in Comments is one line on the Awards screen, 28 pixels tall; the empty
        /// strings are blank spacer rows.
        /// </summary>
        String[] Comments;

        #endregion

        #region Images

        Texture2D image_title;
        /// <summary>
        /// image_box is stretched into plain rectangles for the fade overlay and both meters,
        /// tinted by the draw colour.
        /// </summary>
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
        /// Back_Pressed latches a Back press that just left the menu, so the same held button is
        /// not read as an exit on the PRESS START screen.
        /// </summary>
        bool Back_Pressed;
        /// <summary>
        /// Records that the switch out of trial mode has already been seen, so Check_Trial_Mode
        /// resets the menu only once.
        /// </summary>
        bool I_Bought_The_Game;

        #endregion

        #region Title

        /// <summary>
        /// Press_Start is true while the title waits for any pad to press Start and claim
        /// Primary_Pad, and false once the menu is up.
        /// </summary>
        bool Press_Start;
        bool Pause;
        /// <summary>
        /// Guide_Paused marks a pause forced by the Guide opening; only that kind of pause is
        /// lifted automatically when the Guide closes.
        /// </summary>
        bool Guide_Paused;
        /// <summary>
        /// Load_Wait delays the big content load by a few updates so the Load screen gets drawn
        /// first.
        /// </summary>
        int Load_Wait;
        /// <summary>
        /// Primary_Pad is the zero-based index of the pad that pressed Start; every later screen
        /// reads only that pad.
        /// </summary>
        int Primary_Pad;
        int Secondary_Pad;
        /// <summary>
        /// Fade counts from 0 up to Fade_Target and back down; Fade_Speed, 15, is both the length
        /// of each half of a transition and the divisor for the overlay's opacity.
        /// </summary>
        int Fade;
        int Fade_Target;
        int Fade_Speed;
        /// <summary>
        /// Splash_Counter is only ever incremented, so the splash timing runs once per launch.
        /// </summary>
        int Splash_Counter;
        int Menu_Selection;
        int Pause_Counter;
        /// <summary>
        /// Pulse is passed to Math.Sin for the PRESS START wobble and the menu pointer sway; Coin
        /// is the logo coin's angle in degrees.
        /// </summary>
        float Pulse;
        float Coin;
        /// <summary>
        /// Award_Y is the Awards scroll offset in pixels: 0 at the top and negative when scrolled
        /// down.
        /// </summary>
        float Award_Y;
        /// <summary>
        /// Menu_Move picks each action by comparing these strings, so renaming an item also changes
        /// what it does; the last item is reachable only in trial mode.
        /// </summary>
        String[] Menu_Items;
        Microsoft.Xna.Framework.Media.Video video;
        Microsoft.Xna.Framework.Media.VideoPlayer player;
        bool Music_Is_On;
        /// <summary>
        /// Uses_Data switches the storage and profile paths on; with it false, Start sets
        /// DataLoaded at once and Check_Profile does nothing.
        /// </summary>
        bool Uses_Data;
        
        #endregion

        #region Play

        /// <summary>
        /// Show_Cooties_Bar reveals the meter during the Help intro. Lose is set once the cooties
        /// target passes 1 and sends the game to the title when the lose voice ends.
        /// </summary>
        bool Show_Cooties_Bar;
        bool Lose;
        /// <summary>
        /// Intro_Wait is the number of updates to wait before the Help screen's intro song starts.
        /// </summary>
        int Intro_Wait;
        /// <summary>
        /// Cooties is the displayed meter fill from 0 to 1 and eases toward Cooties_Target, which
        /// jumps by 0.1 per hit. Bar_X eases toward Bar_X_Target in the same way to slide the meter
        /// on and off screen.
        /// </summary>
        float Cooties;
        float Cooties_Target;
        float Bar_X;
        float Bar_X_Target;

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
        /// <summary>
        /// Slot 0 is never loaded; Load fills indices 1 to 105, which are the values the Stat rows
        /// point at.
        /// </summary>
        Texture2D[] image_screen;

        /// <summary>
        /// Each Stat row describes one section. Element 0 is its length in seconds and the rest are
        /// image_screen indices shown in order. Init_Section turns the length into updates per
        /// image: row 1 gives 82 * 60 / 4 = 1230. Row 59 lists no images because Play_Draw shows
        /// the doctor for that section instead.
        /// </summary>
        List<List<int>> Stat = new List<List<int>>()
        {
            new List<int>()
            {
                0
            },//0
            new List<int>()
            {
                82,
                1,
                2,
                3,
                4
            },//1
            new List<int>()
            {
                35,
                5,
                6,
                7
            },//2
            new List<int>()
            {
                39,
                8,
                9,
                10,
                11
            },//3
            new List<int>()
            {
                16,
                12,
                13
            },//4
            new List<int>()
            {
                12,
                14,
                15
            },//5
            new List<int>()
            {
                12,
                16,
                17
            },//6
            new List<int>()
            {
                15,
                18,
                19
            },//7
            new List<int>()
            {
                10,
                20,
                21
            },//8
            new List<int>()
            {
                4,
                22
            },//9
            new List<int>()
            {
                34,
                23,
                24
            },//10
            new List<int>()
            {
                17,
                25,
                26
            },//11
            new List<int>()
            {
                20,
                27,
                28
            },//12
            new List<int>()
            {
                10,
                29,
                30
            },//13
            new List<int>()
            {
                8,
                31
            },//14
            new List<int>()
            {
                5,
                32
            },//15
            new List<int>()
            {
                19,
                33,
                34
            },//16
            new List<int>()
            {
                8,
                35
            },//17
            new List<int>()
            {
                11,
                36
            },//18
            new List<int>()
            {
                17,
                37,
                38,
                39
            },//19
            new List<int>()
            {
                4,
                40
            },//20
            new List<int>()
            {
                8,
                41
            },//21
            new List<int>()
            {
                13,
                42,
                43
            },//22
            new List<int>()
            {
                9,
                44
            },//23
            new List<int>()
            {
                13,
                45,
                46
            },//24
            new List<int>()
            {
                13,
                47,
                48,
                49
            },//25
            new List<int>()
            {
                6,
                50
            },//26
            new List<int>()
            {
                7,
                51
            },//27
            new List<int>()
            {
                31,
                52,
                53,
                54,
                55
            },//28
            new List<int>()
            {
                9,
                56
            },//29
            new List<int>()
            {
                3,
                57
            },//30
            new List<int>()
            {
                8,
                58,
                59
            },//31
            new List<int>()
            {
                3,
                60
            },//32
            new List<int>()
            {
                3,
                61
            },//33
            new List<int>()
            {
                6,
                62
            },//34
            new List<int>()
            {
                5,
                63
            },//35
            new List<int>()
            {
                3,
                64
            },//36
            new List<int>()
            {
                11,
                65,
                66
            },//37
            new List<int>()
            {
                4,
                67
            },//38
            new List<int>()
            {
                4,
                68
            },//39
            new List<int>()
            {
                3,
                69
            },//40
            new List<int>()
            {
                29,
                70,
                71,
                72,
                73
            },//41
            new List<int>()
            {
                4,
                74
            },//42
            new List<int>()
            {
                8,
                75
            },//43
            new List<int>()
            {
                27,
                76,
                77,
                78
            },//44
            new List<int>()
            {
                3,
                79
            },//45
            new List<int>()
            {
                6,
                80
            },//46
            new List<int>()
            {
                29,
                81,
                82,
                83,
                84
            },//47
            new List<int>()
            {
                5,
                85
            },//48
            new List<int>()
            {
                3,
                86
            },//49
            new List<int>()
            {
                10,
                87,
                88
            },//50
            new List<int>()
            {
                7,
                87,
                89
            },//51
            new List<int>()
            {
                3,
                90
            },//52
            new List<int>()
            {
                1,
                91
            },//53
            new List<int>()
            {
                21,
                92,
                93,
                94
            },//54
            new List<int>()
            {
                5,
                95
            },//55
            new List<int>()
            {
                6,
                96
            },//56
            new List<int>()
            {
                18,
                97,
                98,
                99
            },//57
            new List<int>()
            {
                20,
                100,
                101,
                102
            },//58
            new List<int>()
            {
                -1
            },//59
            new List<int>()
            {
                17,
                103,
                104,
                105
            }//60
        };

        /// <summary>
        /// Flow row n is the exit from section n. From_To[0] repeats n, From_To[1] is where A,
        /// Continue or a won minigame leads, and From_To[2] is where B or a lost minigame leads. A
        /// row with no text shows Continue, a BATTLE row starts a minigame, and any other row
        /// offers two answers. Get_Cooties is read on the row being entered, so because row 6 is
        /// flagged, answering B at row 4 costs a hit.
        /// </summary>
        List<flow> Flow = new List<flow>()//from, to, text_a, text_b, battle, cooties
        {
            new flow(new List<int>()//0
            {
                0
            }),
            new flow(new List<int>()//1 to 2
            {
                1,
                2
            }),
            new flow(new List<int>()//2 to 3
            {
                2,
                3
            }),
            new flow(new List<int>()//3 to 4
            {
                3,
                4
            }),
            new flow(new List<int>()//4
            {
                4,
                5,
                6
            },
                "Actually I'd prefer if you didn't, thanks.",
                "Sure, have a seat."),
            new flow(new List<int>()//5
            {
                5,
                7
            }),
            new flow(new List<int>()//6 GET COOTIES
            {
                6,
                7//to
            }, true),
            new flow(new List<int>()//7
            {
                7,
                8,//to
                9//to
            },
                "Umm... ok, let's shake hands. Sure. No problem at all.",
                "I'm sorry but I can't shake your hand, for some reason."),
            new flow(new List<int>()//8 GET COOTIES
            {
                8,
                10
            }, true),
            new flow(new List<int>()//9
            {
                9,
                10
            }),
            new flow(new List<int>()//10
            {
                10,
                11,
                12
            },
                "So you know nothing about an inheritance?",
                "The name Warren Johnson doesn't ring a bell?"),
            new flow(new List<int>()//11
            {
                11,
                13
            }),
            new flow(new List<int>()//12
            {
                12,
                13
            }),
            new flow(new List<int>()//13
            {
                13,
                14,
                15
            }, "BATTLE"),
            new flow(new List<int>()//14
            {
                14,
                16
            }),
            new flow(new List<int>()//15
            {
                15,
                16
            }, true),
            new flow(new List<int>()//16
            {
                16,
                17,
                18
            },
                "Actually I don't really care.",
                "Well yeah. It is eleven in the morning on a Monday."),
            new flow(new List<int>()//17
            {
                17,
                19
            }, true),
            new flow(new List<int>()//18
            {
                18,
                19
            }),
            new flow(new List<int>()//19
            {
                19,
                20,
                21
            }, "BATTLE"),
            new flow(new List<int>()//20
            {
                20,
                22
            }),
            new flow(new List<int>()//21
            {
                21,
                22
            }),
            new flow(new List<int>()//22
            {
                22,
                23,
                24
            },
                "I like to get high.",
                "I play video games like ten hours a day."),
            new flow(new List<int>()//23
            {
                23,
                25
            }),
            new flow(new List<int>()//24
            {
                24,
                25
            }),
            new flow(new List<int>()//25
            {
                25,
                26,
                27
            }, "BATTLE"),
            new flow(new List<int>()//26
            {
                26,
                28
            }),
            new flow(new List<int>()//27
            {
                27,
                28
            }, true),
            new flow(new List<int>()//28
            {
                28,
                29,
                30
            },
                "Let me throw that coffee out and we'll get going.",
                "Let's get out of here."),
            new flow(new List<int>()//29
            {
                29,
                31
            }, true),
            new flow(new List<int>()//30
            {
                30,
                31
            }),
            new flow(new List<int>()//31
            {
                31,
                32,
                33
            },
                "The menu's right there on the table.",
                "Here's a menu."),
            new flow(new List<int>()//32
            {
                32,
                34
            }),
            new flow(new List<int>()//33
            {
                33,
                34
            }, true),
            new flow(new List<int>()//34
            {
                34,
                35,
                36
            }, "BATTLE"),
            new flow(new List<int>()//35
            {
                35,
                37
            }),
            new flow(new List<int>()//36
            {
                36,
                37
            }, true),
            new flow(new List<int>()//37
            {
                37,
                38
            }),
            new flow(new List<int>()//38
            {
                38,
                39,
                40
            },
                "Sure, here you go.",
                "It's right there."),
            new flow(new List<int>()//39
            {
                39,
                41
            }),
            new flow(new List<int>()//40
            {
                40,
                41
            }, true),
            new flow(new List<int>()//41
            {
                41,
                42,
                43
            }, "BATTLE"),
            new flow(new List<int>()//42
            {
                42,
                44
            }),
            new flow(new List<int>()//43
            {
                43,
                44
            }, true),
            new flow(new List<int>()//44
            {
                44,
                45,
                46
            }, "BATTLE"),
            new flow(new List<int>()//45
            {
                45,
                47
            }),
            new flow(new List<int>()//46
            {
                46,
                47
            }, true),
            new flow(new List<int>()//47
            {
                47,
                48,
                49
            },
                "Anything that doesn't involve you touching me.",
                "Maybe we can finish this date if you don't mind."),
            new flow(new List<int>()//48
            {
                48,
                50
            }, true),
            new flow(new List<int>()//49
            {
                49,
                50
            }),
            new flow(new List<int>()//50
            {
                50,
                51,
                52
            },
                "Can you grab the bill?",
                "I'll get the bill."),
            new flow(new List<int>()//51
            {
                51,
                53
            }, true),
            new flow(new List<int>()//52
            {
                52,
                53,
            }),
            new flow(new List<int>()//53
            {
                53,
                54
            }),
            new flow(new List<int>()//54
            {
                54,
                55,
                56
            },
                "I don't think I could do that.",
                "There's no way that's going to happen."),
            new flow(new List<int>()//55
            {
                55,
                57
            }, true),
            new flow(new List<int>()//56
            {
                56,
                57
            }),
            new flow(new List<int>()//57
            {
                57,
                58,
                59
            },
                "Alright. But I'm closing my eyes.",
                "Just do it quickly already. I can't look."),
            new flow(new List<int>()//58
            {
                58,
                59
            }),
            new flow(new List<int>()//59
            {
                59,
                60
            })
        };

        /// <summary>
        /// VO is the current voice cue. Say replaces it, Play_Nav waits on IsPlaying before
        /// prompts, and Doctor_Move reads Name to slide the doctor in on hit and lose.
        /// </summary>
        Microsoft.Xna.Framework.Audio.Cue VO;

        /// <summary>
        /// Init_Level replaces these with fresh objects at the start of every game, so nothing in
        /// them carries over between runs.
        /// </summary>
        text Text;
        section Section;
        minigame Minigame;
        doctor Doctor;

        #endregion

        /// <summary>
        /// Vis receives MediaPlayer's visualization data on each update that Doctor_Mouth runs;
        /// Intro plays on the Help screen and Win on section 59.
        /// </summary>
        VisualizationData Vis;
        Song Intro;
        Song Win;

        /// <summary>
        /// Sets starting values only; textures and sounds load later in LoadContent, Load and
        /// MIROVIA_Init, once the graphics device exists.
        /// </summary>
        public Game1()
        {
            // Update sends the Load state to Load, which counts down Load_Wait before loading
            // anything.
            State = state.Load;

            Error = new error();
            MIROVIA = new mirovia();
            Highscore = new highscore(false);
            savegamedata = new SaveGameData();

            File_Name = "Game_Save";//change save name here

            // 56 slots, matching the 56 Titles; MIROVIA_Init fills them only when that screen is
            // entered.
            image_covers = new Texture2D[56];

            Titles = new String[]
            {
                "A Killer's Dream",
                "Crisis Nuclear Holocaust",
                "Mirror",
                "Advanced Rock Paper Scissors",
                "Arrow Run",
                "Bed Time Nursery Rhymes",
                "Blow",
                "Cassie's Corner",
                "Cassie's Animal Sounds",
                "Cassie's Christmas Magic",
                "Head Shot",
                "Head Shot 2",
                "Head Shot Z",
                "Head Shot God",
                "The Drinking Game",
                "The Headsman",
                "Wacky Water Fun",
                "War: The Card Game Advanced",
                "Who Did I Date Last Night?",
                "Reef Rave",
                "Hotel Danger",
                "Boom Chick Chick",
                "Mind Warp",
                "Murder On Snake Road",
                "Asylum",
                "Hockey Fights",
                "Toad Man's Bizarre Quest",
                "Catch Me If You Can",
                "Johnny's Minefield",
                "Johnny's Skydiving Lessons",
                "Ranger",
                "Try Not To Fart",
                "RAID",
                "So Many Girls So Little Time",
                "Game 35",
                "Outbreak On Uranus",
                "Shooting Models",
                "Fortune Cookies In Bed",
                "Office Affairs",
                "LOAD",
                "Lazy Gamer",
                "Why Did I Buy This?",
                "Drop Zone",
                "Shoot or Date",
                "Virtual Money Plant",
                "Hide and Scare",
                "Fatal Seduction",
                "The Jump Hero",
                "No Luca No",
                "The Secret To The Perfect Pickup Line",
                "Who's the Daddy?",
                "Who's the Daddy? 2",
                "Bloody Mary",
                "Homeless",
                "Don't Be Nervous Talking To Girls",
                "Sins of the Flesh"
            };

            Comments = new String[]
            {
                "You guys act like kids, spam the marketplace with stuff you know to be worthless or intentionally",
                "unentertaining, and worst of all, drown out other people's hard work just for laughs.  Shame on you.",
                "",
                "Bloody Mary sucked.",
                "",
                "That's why they're DalsaZa, they weren't good enough for gold.",
                "",
                "Can't you read your own list here?  No one likes you.",
                "",
                "You guys get your kicks making pathetic 'games' while hurting the reputation of XBLIG, driving away",
                "potential customers, and making indie developers leave the service.  You've gotten away with it for far",
                "too long.  Biggest trolls on the internet.  Your memberships should be banned.",
                "",
                "Toadman is the most depressing game ever on multiple levels.",
                "",
                "Damn you DalsaZa Games. I hate you so much.",
                "",
                "Unfortunately, DalsaZa Games often ‘choose' to make shitty games in an effort to (I assume this is",
                "their master plan) fund more dedicated efforts.",
                "",
                "Why do you have an awards and accolades section when you haven't won anything?",
                "",
                "I would like to think we're all adults here, but that's probably giving DalsaZa Games too much credit.",
                "They make titles with attention-grabbing names and “mature” themes and it lures people in, at least for",
                "a demo. Once they see the shoddy graphics and horrible gameplay, or that the “adult games” have",
                "dialog that sounds like a recess time conversation among third graders, they not only quit the game, but",
                "they leave the entire channel.",
                "",
                "Homeless was like a crappy student film.",
                "",
                "I would say your awards and accolades section is your worst idea, but your game Why Did I Guy This was",
                "your worst idea ever.",
                "",
                "Why do you torture us with your games that aren't funny?  You're not funny.",
                "",
                "Screw you and your garbage games!",
                "",
                "Cassie's Animal Sounds is the worst game I've ever played.",
                "",
                "Why instead of making so many games take your time develop a good decent idea and make one good",
                "full game with all your talent.  Make it something you enjoy and love.  Make it with awesome",
                "graphics fun gameplay.  Make a detective game a third person or something.  Think of something cool.",
                "",
                "I'm going to do whatever I can to stop you because evil like you must be destroyed.",
                "",
                "Why does this company even exist...? *face palm*",
                "",
                "They want you to be curious and download, then pay for, it. They're an entire company of TROLLS!",
                "",
                "I look forward to 'No, Luca, quit farting on girls!' In which you play as an attractive but secretly gay man",
                "who has to ward off girls by squeezing farts out of his cat.",
                "",
                "Anything by DalsaZa Games should be lumped into the 'avoid' category. This is important, because",
                "they have a lot of 'games' up in there.",
                "",
                "I have so many bones to pick with this game.  Giggity",
                "",
                "I blame DalsaZa Games for the overall state of XBLIG and the poor sales of every hard-working",
                "developer who put all their effort into making a good game.",
                "",
                "When will you learn that you'll never be funny?",
                "",
                "DalsaZa Games is ruining indie games with shovel-ware and Apps, that their 'games' have no use",
                "outside of novelty.",
                "",
                "I wish indie games had a dictator who could just fail all of DalsaZa Games for not meeting my own",
                "personal standards.",
                "",
                "When will I see a sequel to Murder on Snake Road?  It's the worst game ever made.",
                "",
                "This list is exactly why DalsaZa Games won't win any REAL awards or accolades.",
                "",
                "We all must STOP talking about these spammers.  Any attention, even bad, help them to survive.  So",
                "let's talk only of the good games, or at least the ones who can really be called as 'games'.",
                "",
                "Developers such as DalsaZa Games have opted to bombard the service with dozens of less",
                "thoughtful titles, and I understand their reasoning.  They are just one example of the many out there",
                "who have chosen to treat XBLIG as a quirky and fun experiment.   Unfortunately this frame of mind, I",
                "feel, has tarnished the thought that the indie service could someday be treated like a grownup.",
                "",
                "I'm like a hero of indie games and I will spend all my time making your life difficult because I personally",
                "don't like you guys at DalsaZa Games.",
                "",
                "don't like you guys at DalsaZa Games.",
                "",
                "Sad part is that DalsaZa Games pride themselves on bad indie games. And because people buy their",
                "games because they are bad, they continue to make more bad games.",
                "",
                "DalsaZa Games is taking a break from trying to figure out who fornicated with whom and wants you",
                "to start smashing faces with One Finger Death Punch.",
                "",
                "For a dollar you would expect a less than perfect video game, but 'No Luca No' isn't even worth",
                "anything! All you do is use your right thumb-stick to push a cat away from cereal, and that's all. The",
                "game is very repetitive, very boring and very very awful.  Don't waste any money on this garbage.",
                "",
                "They put out crappy games as often as they can, with a few spurts of half decent games. One of their",
                "games is literally called 'Virtual money plant'.",
                "",
                "Wow, DalsaZa Games is just a joke.",
                "",
                "My god, the game I made in grade 10 computers using Turing was better than this!",
                "",
                "I made the same mistake of painting the Xbox Live Indie Game scene with the broad brush of liquid",
                "#$%& that stems from developers like DalsaZa Games.",
                "",
                "These guys at DalsaZa say they have no experience in making game … after releasing 30. Very funny",
                "but one day, they'll need to find another excuse.",
                "",
                "This game was horrible.",
                "",
                "The world will end if DalsaZa ever wins a real award.",
                "",
                "A drinking game?  I don't even think booze would save this one.",
                "",
                "You guys might have one or two “fans” who egg you guys on, so does the slow kid at school who eats",
                "worms and touches his tongue to toilet seats.  The thing is, nobody actually likes that kid. They just want",
                "to see what a mess he makes of himself.  And the blunt honest truth is, nobody likes you guys either.",
                "People laugh at you, not with you. And by the way, it's not because you're funny.",
                "",
                "I wasted a dollar on this.  I must be crazy.",
                "",
                "I review games, but I'll never review a DalsaZa Game because it's a waste of time.",
                "",
                "What the hell is wrong with you? Are you guys that self-centered and @#$%& that you don't care who",
                "you hurt as long as you have your laughs?",
                "",
                "Do you think this awards and accolades section will make me like you more?  No, I hate you more. I wish",
                "you were dead.",
                "",
                "I think your games are complete rubbish, don't tell anyone I said that though.",
                "",
                "I feel bad for anyone who wasted their time downloading this demo.",
                "",
                "I spend my time failing DalsaZa's games in peer review because I'm making the world a better place.",
                "Like a super hero.",
                "",
                "I've played a few of your games, and found them all to be unmitigated pieces of #$%&*@.",
                "",
                "You will never win an award, that's the real funny part about all this.",
                "",
                "DalsaZa Games are scam artists.  You get screwed over at the time of purchase.",
                "",
                "This section just shows us how childish you real are.  It's amazing that a 10 year old can even make a",
                "game.  Bravo!"
            };

            // The title opens on PRESS START, and with Fade_Speed at 15 each half of a fade takes
            // 15 draws.
            Press_Start = true;
            Load_Wait = 3;
            Fade_Speed = 15;
            
            Menu_Items = new String[]
            {
                "Play",
                "Music",
                "DalsaZa Games",
                "Awards and Accolades",
                "Unlock Full Game"
            };

            // player shows the pause-screen video; Play_Nav starts it on pause and UnPause_Game
            // stops it.
            player = new Microsoft.Xna.Framework.Media.VideoPlayer();
            Music_Is_On = true;
            Uses_Data = false;

            // 106 slots so that the values 1 to 105 in Stat can be used directly as indices.
            image_screen = new Texture2D[106];

            // A doctor object exists from the start because Help_Draw reads Doctor.Mouth before
            // any level has created one.
            Doctor = new doctor();
            Vis = new VisualizationData();

            // All drawing assumes this 1280 by 720 back buffer through hard-coded coordinates such
            // as 1280 / 2 and 648.
            graphics = new GraphicsDeviceManager(this);
            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferredBackBufferHeight = 720;
            Content.RootDirectory = "Content";
            // GamerServicesComponent is what lets the Guide and SignedInGamers calls used
            // throughout this class work.
            Components.Add(new GamerServicesComponent(this));
        }

        /// <summary>
        /// Sets up XACT audio and trial simulation, then base.Initialize, which goes on to call
        /// LoadContent.
        /// </summary>
        protected override void Initialize()
        {
            // Each bank needs the engine, so the engine is created first. Every cue name used
            // later, including click, nav, hit, lose and the section numbers, must exist in this
            // sound bank.
            MyAudioEngine = new AudioEngine("Content\\audio.xgs");
            MyWaveBank = new WaveBank(MyAudioEngine, "Content\\Wave Bank.xwb");
            MySoundBank = new SoundBank(MyAudioEngine, "Content\\Sound Bank.xsb");
            Volume = MyAudioEngine.GetCategory("Music");
            // Music and VO start as real cues so that later Stop, IsPlaying and Name calls always
            // have a cue to act on.
            Music = MySoundBank.GetCue("music_title");
            VO = MySoundBank.GetCue("hit");

            // Makes Guide.IsTrialMode report trial, which is what shows the Unlock Full Game menu
            // item.
            Microsoft.Xna.Framework.GamerServices.Guide.SimulateTrialMode = true;

            base.Initialize();
        }
        /// <summary>
        /// Loads only the font and the art needed by the Load screen; everything else waits for
        /// Load so that screen can appear first.
        /// </summary>
        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);
            Font = Content.Load<SpriteFont>("TEMPLATE/Font");
            Font2 = Content.Load<SpriteFont>("misc/Font2");
            image_upsell = Content.Load<Texture2D>("TEMPLATE/upsell");
        }
        protected override void UnloadContent()
        {
        }
        /// <summary>
        /// Runs one update. It handles a pending message box, then either a queued save or the
        /// current state's logic, then the effects that run in every state. Game logic only runs
        /// with no message box, no Guide and no fade in motion, so input never acts on a screen
        /// that is changing.
        /// </summary>
        protected override void Update(GameTime gameTime)
        {
            // Error_Show opens a queued box or collects its answer; until then Error.Show stays
            // set and blocks the branch below.
            if (Error.Show)
                Error_Show();
            if (!Error.Show && !Microsoft.Xna.Framework.GamerServices.Guide.IsVisible)//No game logic while dialog boxes are displayed.
            {
                if (SaveGameRequested > 0)//part of a workaround for not being able to display dialogs in some situations. "saving" hud updates the screen before making a suspended call to the user, preventing the dialog hang.
                {
                    // Because the save fires only at 1, a countdown set to 30 gives Draw 29
                    // updates to show SAVING before the blocking save runs.
                    if (SaveGameRequested == 1)
                        SaveData();
                    SaveGameRequested--;
                }
                else//normal updating
                {
                    if (Fade == 0 && Fade_Target == 0)//for the game logic.  we want these to get updated only when the screen is not in motion.
                    {
                        // Any State not listed here goes to Play_Nav.
                        if (State == state.Load)
                            Load();
                        else if (State == state.Splash)
                            Splash_Nav();
                        else if (State == state.Title)
                            Title_Nav();
                        else if (State == state.Help)
                            Help_Nav();
                        else if (State == state.MIROVIA)
                            MIROVIA_Nav();
                        else if (State == state.Awards)
                            Awards_Nav();
                        else if (State == state.Highscores)
                            Highscores_Nav();
                        else
                            Play_Nav();
                        Check_Profile();//normally these are checked for on the title screen.  but there are moments where they do NOT get checked after this point.
                        Check_Trial_Mode();//again, moments where you can fail it.
                    }
                }
            }

            //constant rotations
            if (State == state.Splash || State == state.MIROVIA)
            {
                // The coin turns one degree per update and wraps at 360.
                Coin++;
                if (Coin == 360)
                    Coin = 0;
            }

            //force pause when xbox active
            if (Microsoft.Xna.Framework.GamerServices.Guide.IsVisible && State == state.Play && !Pause)
            {
                // Setting Guide_Paused first tells the check below that it may unpause by itself;
                // a pause the player chose stays until they end it.
                Guide_Paused = true;
                Pause_Game();
            }
            if (!Microsoft.Xna.Framework.GamerServices.Guide.IsVisible && State == state.Play && Pause && Guide_Paused)//unpause when xbox window closed
                UnPause_Game();

            //old control state update
            Old_Control = Control;

            //cooties bar lerping
            Bar_X += (Bar_X_Target - Bar_X) / 5;

            //audio
            MyAudioEngine.Update();

            base.Update(gameTime);
        }
        /// <summary>
        /// Draws the current state, then the overlays that sit above every state: the SAVING and
        /// LOADING banners, the fade to black, and in Play the cooties meter and prompt box.
        /// FadeScreen is called from here, so fades advance once per draw rather than once per
        /// update.
        /// </summary>
        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.Black);

            spriteBatch.Begin();

            if (State == state.Load)
            {
                // Load screen: the upsell art with LOADING, shown while Load_Wait counts down.
                spriteBatch.Draw(image_upsell, Vector2.Zero, Color.White);
                spriteBatch.DrawString(
                    Font, "LOADING",
                    new Vector2(1280 / 2, 485),
                    Color.White, 0, new Vector2(Font.MeasureString("LOADING").X / 2, Font.MeasureString("0").Y / 2),
                    0.75f, SpriteEffects.None, 0);
            }
            else if (State == state.Splash)
                Splash_Draw();
            else if (State == state.Title)
                Title_Draw();
            else if (State == state.Help)
                Help_Draw();
            else if (State == state.MIROVIA)
                MIROVIA_Draw();
            else if (State == state.Awards)
                Awards_Draw();
            else if (State == state.Highscores)
                Highscores_Draw();
            else
                Play_Draw();

            //save notification
            if (Uses_Data)
            {
                // The banners appear only with storage on: SAVING during the save countdown, and
                // LOADING after Start until data loads, unless a removed memory unit has ruled
                // loading out.
                if (SaveGameRequested > 0)
                {
                    spriteBatch.Draw(image_mirovia_bar, new Vector2(1280 / 2, 720 / 2), null, Color.White, 0, new Vector2(image_mirovia_bar.Width / 2, image_mirovia_bar.Height / 2), 1.0f, SpriteEffects.None, 0);
                    spriteBatch.DrawString(
                        Font, "SAVING",
                        new Vector2(1280 / 2, 720 / 2),
                        Color.White, 0, new Vector2(Font.MeasureString("SAVING").X / 2, Font.MeasureString("0").Y / 2),
                        1.0f, SpriteEffects.None, 0);
                }
                if (!Press_Start && !DataLoaded && !Error.No_Load)
                {
                    spriteBatch.Draw(image_mirovia_bar, new Vector2(1280 / 2, 720 / 2), null, Color.White, 0, new Vector2(image_mirovia_bar.Width / 2, image_mirovia_bar.Height / 2), 1.0f, SpriteEffects.None, 0);
                    spriteBatch.DrawString(
                        Font, "LOADING",
                        new Vector2(1280 / 2, 720 / 2),
                        Color.White, 0, new Vector2(Font.MeasureString("LOADING").X / 2, Font.MeasureString("0").Y / 2),
                        1.0f, SpriteEffects.None, 0);
                }
            }

            // Advancing the fade before drawing the overlay means FadeScreen's state switch
            // happens on the fully black frame.
            FadeScreen();

            //screen transition
            if (Fade > 0)
            {
                // Opacity is Fade / Fade_Speed, so Fade 6 gives 0.4 black and Fade 15 full black.
                spriteBatch.Draw(
                    image_box,
                    new Rectangle(0, 0, 1280, 720),
                    Color.Black * MathHelper.Lerp(0, 1, (float)Fade / Fade_Speed));
                // Fade_Speed is 15, so this shows "LOADING" during the last frames before
                // MIROVIA_Init blocks on loading the covers.
                if (Fade >= 14 && TargetState == state.MIROVIA)
                    spriteBatch.DrawString(
                        Font, "LOADING",
                        new Vector2(1280 / 2, 720 / 2),
                        Color.White, 0, new Vector2(Font.MeasureString("LOADING").X / 2, Font.MeasureString("0").Y / 2),
                        1.0f, SpriteEffects.None, 0);
            }
            //draw bar
            if (!Pause)
            {
                // The meter is also drawn while fading into Play so it is already in place as the
                // screen darkens; neither it nor the prompt shows while paused.
                if (State == state.Play || TargetState == state.Play)
                    Draw_Cooties_Bar();

                if (State == state.Play)
                    Text_Draw();
            }
            spriteBatch.End();

            base.Draw(gameTime);
        }
        /// <summary>
        /// Waits Load_Wait updates, then loads all the shared content in one blocking pass, sets up
        /// the game data and fades to the splash.
        /// </summary>
        private void Load()
        {
            if (Load_Wait > 0)
                Load_Wait--;
            else
            {
                // video is the clip that player shows on the pause screen.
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
                // Screen images are named by number, so content file screen/7 lands in
                // image_screen[7].
                for (int i = 1; i < image_screen.Length; i++)
                    image_screen[i] = Content.Load<Texture2D>("screen/" + i);

                Intro = Content.Load<Song>("song/intro");
                Win = Content.Load<Song>("song/win");

                // Init_Game runs after the loads and before the fade, filling the score tables
                // that later screens read.
                Init_Game();
                FadeTo(state.Splash);
            }
        }
        /// <summary>
        /// Creates a new score object in every high score slot and in the matching save slot, so
        /// the 10-slot savegamedata.Scores must be at least as long as Highscore.Score. It also
        /// moves Guide notifications to the bottom centre and turns on MediaPlayer visualization,
        /// which Doctor_Mouth reads.
        /// </summary>
        private void Init_Game()//init game data.  logos appear first.
        {
            if(Microsoft.Xna.Framework.GamerServices.Guide.IsTrialMode)
                I_Bought_The_Game = false;

            //scores
            for (int i = 0; i < Highscore.Score.Length; i++)
            {
                Highscore.Score[i] = new score();
                savegamedata.Scores[i] = new score();
            }

            Microsoft.Xna.Framework.GamerServices.Guide.NotificationPosition = Microsoft.Xna.Framework.GamerServices.NotificationPosition.BottomCenter;

            //video
            MediaPlayer.IsVisualizationEnabled = true;
            MediaPlayer.IsRepeating = false;
        }
        /// <summary>
        /// Runs when a fade lands on Title. Returning to PRESS START drops the storage device and
        /// container so the next Start selects them again. It also parks the meter off screen at x
        /// -102, clears the pause and loss flags left by a game, and swaps the music back to the
        /// title cue.
        /// </summary>
        private void Init_Title()//init the title screen and call for menu navigation.
        {
            if (Press_Start)
            {
                StorageDeviceSelected = false;
                Storage_Device = null;
                Storage_Container = null;
                Container_Result = null;
            }
            Menu_Selection = 0;
            Intro_Wait = 20;
            Bar_X = -102;
            Bar_X_Target = -102;
            State = state.Title;
            Pause = false;
            Guide_Paused = false;
            Show_Cooties_Bar = false;
            Lose = false;
            // A fresh cue is fetched because a stopped XACT cue cannot be played again.
            Music.Stop(AudioStopOptions.Immediate);
            Music = MySoundBank.GetCue("music_title");
            Music.Play();
        }
        /// <summary>
        /// Runs when a fade lands on Play: it zeroes the meter, builds new section, text, minigame
        /// and doctor objects, prepares the first section through Init_Section, and switches to the
        /// play music.
        /// </summary>
        private void Init_Level()//creates a new game level.  only one thing matters, all else are object overwrites.
        {
            Pause = false;
            Guide_Paused = false;
            Cooties = 0;
            Cooties_Target = 0;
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
        /// Counts updates on the splash: the jingle plays on the first and the fade to Title starts
        /// on the 120th, two seconds at XNA's default 60 updates a second.
        /// </summary>
        private void Splash_Nav()//has to be animated
        {
            Splash_Counter++;
            if (Splash_Counter == 1)
                MySoundBank.PlayCue("dalsaza");
            if (Splash_Counter == 120)
                FadeTo(state.Title);
        }
        private void Splash_Draw()
        {
            spriteBatch.Draw(image_mirovia_coin, new Vector2(1280 / 2, 720 / 2), null, Color.White, MathHelper.ToRadians(Coin), new Vector2(image_mirovia_coin.Width / 2, image_mirovia_coin.Height / 2), 1.0f, SpriteEffects.None, 0);
            spriteBatch.Draw(image_mirovia_logo, new Vector2(1280 / 2, 720 / 2), null, Color.White, 0, new Vector2(image_mirovia_logo.Width / 2, image_mirovia_logo.Height / 2), 1.0f, SpriteEffects.None, 0);
        }
        private void Title_Nav()//when pressing star, wait until press start with a storage device.  when pressing back, kick player out.
        {
            // Past PRESS START, the menu takes input only once data is loaded, the storage device
            // is still attached and no save is pending, or at once when storage is off.
            if (Press_Start)
            {
                // Back_Pressed clears only when no pad holds Back, so the Back that just returned
                // here from the menu cannot also reach the Exit below.
                if (GamePad.GetState(PlayerIndex.One).Buttons.Back == ButtonState.Released && GamePad.GetState(PlayerIndex.Two).Buttons.Back == ButtonState.Released && GamePad.GetState(PlayerIndex.Three).Buttons.Back == ButtonState.Released && GamePad.GetState(PlayerIndex.Four).Buttons.Back == ButtonState.Released)
                    Back_Pressed = false;

                if (!Back_Pressed)
                {
                    // Scans pads 0 to 3: the first with Start held becomes Primary_Pad, and any
                    // pad holding Back before that exits the game.
                    for (int i = 0; i < 4; i++)
                    {
                        Control = GamePad.GetState((PlayerIndex)i);
                        if (Control.Buttons.Start == ButtonState.Pressed)
                        {
                            // With storage on, the score table is reset to defaults and loading is
                            // left to Check_Profile, which calls LoadData on the following
                            // updates.
                            if (Uses_Data)
                            {
                                Create_Set();
                                DataLoaded = false;
                                StorageDeviceSelected = false;
                            }
                            else
                                DataLoaded = true;
                            Menu_Selection = 0;
                            Press_Start = false;
                            Primary_Pad = i;
                            MySoundBank.PlayCue("click");
                            break;
                        }
                        if (Control.Buttons.Back == ButtonState.Pressed && !Back_Pressed)
                            Exit();
                    }
                }
            }
            else if (!Uses_Data || (DataLoaded && Storage_Device != null && Storage_Device.IsConnected && SaveGameRequested == 0))
                Menu_Move();

            // Pulse grows by 0.1 per update; used as a Math.Sin argument, that is one full wobble
            // about every 63 updates.
            Pulse += 0.1f;
            if (Pulse >= 360)
                Pulse -= 360;

            // Stops any song left playing, such as the Help intro after Back, while the title is
            // up.
            if (MediaPlayer.State == Microsoft.Xna.Framework.Media.MediaState.Playing)
                MediaPlayer.Stop();
        }
        /// <summary>
        /// Draws the title art, then either the pulsing PRESS START or the menu, which appears only
        /// once data is loaded and no save is pending. The Back button is labelled EXIT or NEW
        /// PROFILE to match what Back does in each phase. PRESS START's scale is 0.75 plus up to
        /// 0.05 from the sine of Pulse.
        /// </summary>
        private void Title_Draw()
        {
            spriteBatch.Draw(image_title, Vector2.Zero, Color.White);
            if (Press_Start)
                spriteBatch.DrawString(
                    Font, "PRESS START",
                    new Vector2(1280 / 2, 560),
                    Color.White, 0, new Vector2(Font.MeasureString("PRESS START").X / 2, Font.MeasureString("0").Y / 2),
                    0.75f + (float)Math.Sin(Pulse) / 20, SpriteEffects.None, 0);
            else if (DataLoaded && SaveGameRequested == 0)
                Menu_Draw();
            spriteBatch.Draw(
                image_control_back,
                new Vector2(128, 648 - image_control_back.Height / 2),
                null, Color.White, 0, new Vector2(0, image_control_back.Height / 2),
                1.0f, SpriteEffects.None, 0);
            if(Press_Start)
                spriteBatch.DrawString(
                    Font, "EXIT",
                    new Vector2(128 + image_control_back.Width + 5, 648 - image_control_back.Height / 2 + 2),
                    Color.White, 0, new Vector2(0, Font.MeasureString("0").Y / 2),
                    0.75f, SpriteEffects.None, 0);
            else
                spriteBatch.DrawString(
                    Font, "NEW PROFILE",
                    new Vector2(128 + image_control_back.Width + 5, 648 - image_control_back.Height / 2 + 2),
                    Color.White, 0, new Vector2(0, Font.MeasureString("0").Y / 2),
                    0.75f, SpriteEffects.None, 0);
        }
        /// <summary>
        /// Reads menu input from Primary_Pad only. Up and down act on a new D-pad press or when the
        /// stick leaves exactly zero, so holding either moves one step. Outside trial mode the
        /// range stops one item short, hiding Unlock Full Game: with five items the selection runs
        /// from 0 to 3, Up from 0 wraps to 3, and Down from 3 reaches 4, which equals Length - 1,
        /// so it wraps to 0.
        /// </summary>
        private void Menu_Move()
        {
            Control = GamePad.GetState((PlayerIndex)Primary_Pad);

            if (Control.DPad.Up == ButtonState.Pressed && Old_Control.DPad.Up == ButtonState.Released ||
                Control.ThumbSticks.Left.Y > 0 && Old_Control.ThumbSticks.Left.Y == 0)
            {
                Menu_Selection--;
                if (Menu_Selection == -1)
                {
                    if (Microsoft.Xna.Framework.GamerServices.Guide.IsTrialMode)
                        Menu_Selection = Menu_Items.Length - 1;
                    else
                        Menu_Selection = Menu_Items.Length - 2;
                }
                MySoundBank.PlayCue("nav");
            }
            else if (Control.DPad.Down == ButtonState.Pressed && Old_Control.DPad.Down == ButtonState.Released ||
                Control.ThumbSticks.Left.Y < 0 && Old_Control.ThumbSticks.Left.Y == 0)
            {
                Menu_Selection++;
                if (
                    Microsoft.Xna.Framework.GamerServices.Guide.IsTrialMode && Menu_Selection == Menu_Items.Length ||
                    !Microsoft.Xna.Framework.GamerServices.Guide.IsTrialMode && Menu_Selection == Menu_Items.Length - 1)
                    Menu_Selection = 0;

                MySoundBank.PlayCue("nav");
            }
            else if (Control.Buttons.A == ButtonState.Pressed && Old_Control.Buttons.A == ButtonState.Released)
            {
                // The action is found by comparing the selected text, so these strings must match
                // Menu_Items exactly.
                if (Menu_Items[Menu_Selection] == "Play")
                {
                    FadeTo(state.Help);
                }
                if (Menu_Items[Menu_Selection] == "Highscores")
                {
                    FadeTo(state.Highscores);
                }
                else if (Menu_Items[Menu_Selection] == "Music")
                {
                    // Music switches the XACT Music category volume between 0 and 1; the cue keeps
                    // playing, just silently.
                    if (Music_Is_On)
                    {
                        Music_Is_On = false;
                        Volume.SetVolume(0);
                    }
                    else
                    {
                        Music_Is_On = true;
                        Volume.SetVolume(1);
                    }
                }
                else if (Menu_Items[Menu_Selection] == "DalsaZa Games")
                {
                    FadeTo(state.MIROVIA);
                }
                else if (Menu_Items[Menu_Selection] == "Awards and Accolades")
                {
                    FadeTo(state.Awards);
                }
                else if (Menu_Items[Menu_Selection] == "Unlock Full Game")
                {
                    // Buying needs a profile on Primary_Pad that is signed in to LIVE and allowed
                    // to purchase content; otherwise a message box is queued to say why.
                    if (
                        Microsoft.Xna.Framework.GamerServices.Gamer.SignedInGamers[(PlayerIndex)Primary_Pad] != null &&
                        Microsoft.Xna.Framework.GamerServices.Gamer.SignedInGamers[(PlayerIndex)Primary_Pad].IsSignedInToLive &&
                        Microsoft.Xna.Framework.GamerServices.Gamer.SignedInGamers[(PlayerIndex)Primary_Pad].Privileges.AllowPurchaseContent)
                    {
                        Menu_Selection = 0;
                        MySoundBank.PlayCue("click");
                        Microsoft.Xna.Framework.GamerServices.Guide.ShowMarketplace((PlayerIndex)Primary_Pad);
                    }
                    else
                        Error_Call((PlayerIndex)Primary_Pad, "MESSAGE FOR PLAYER " + (Primary_Pad + 1), "A signed in gamer profile is required to unlock the full game.  A LIVE profile is also required.  There are no profiles currently signed in, or the profile is not signed in to LIVE.", new List<String>() { "Ok" }, Microsoft.Xna.Framework.GamerServices.MessageBoxIcon.Alert);
                }
                MySoundBank.PlayCue("click");
            }
            // Back or B returns to PRESS START and drops the storage references so the next Start
            // picks a device again; Back_Pressed stops the held button from also exiting.
            if (Control.Buttons.Back == ButtonState.Pressed && Old_Control.Buttons.Back == ButtonState.Released ||
                Control.Buttons.B == ButtonState.Pressed && Old_Control.Buttons.B == ButtonState.Released)
            {
                Press_Start = true;
                StorageDeviceSelected = false;
                Storage_Device = null;
                Storage_Container = null;
                Container_Result = null;
                MySoundBank.PlayCue("click");
                Back_Pressed = true;
            }
        }
        /// <summary>
        /// Lists the menu items 40 pixels apart starting at y 364 (start 360 plus 4), so item 2
        /// sits at 444, and hides the last item outside trial mode just as Menu_Move does. Music
        /// shows its on or off state in brackets. The pointer sits 5 pixels left of the text and
        /// sways by up to one pixel with Pulse.
        /// </summary>
        private void Menu_Draw()
        {
            int x = 300;
            int gap = 40;
            int start = 360;

            int count = 0;
            if(Microsoft.Xna.Framework.GamerServices.Guide.IsTrialMode)
                count = Menu_Items.Length;
            else
                count = Menu_Items.Length - 1;
            for (int i = 0; i < count; i++)
            {
                if (Menu_Items[i] == "Music")
                {
                    if (Music_Is_On)
                        spriteBatch.DrawString(Font2, Menu_Items[i] + " (on)", new Vector2(x, i * gap + start + 4), Color.White,
                        0, new Vector2(0, Font2.MeasureString("0").Y / 2), 1.0f, SpriteEffects.None, 0);
                    else
                        spriteBatch.DrawString(Font2, Menu_Items[i] + " (off)", new Vector2(x, i * gap + start + 4), Color.White,
                        0, new Vector2(0, Font2.MeasureString("0").Y / 2), 1.0f, SpriteEffects.None, 0);
                }
                else
                    spriteBatch.DrawString(Font2, Menu_Items[i], new Vector2(x, i * gap + start + 4), Color.White,
                        0, new Vector2(0, Font2.MeasureString("0").Y / 2), 1.0f, SpriteEffects.None, 0);
                if (i == Menu_Selection)
                    spriteBatch.Draw(image_menu_pointer, new Vector2(x - image_menu_pointer.Width - 5 + (float)Math.Sin(Pulse), i * gap + start - image_menu_pointer.Height / 2), Color.White);
            }
        }
        private void Help_Nav()//doctor talk animation.  when pressing A, go to level 1.
        {
            Control = GamePad.GetState((PlayerIndex)Primary_Pad);

            // The meter slides in once the intro song's position passes 25 seconds;
            // PlayPosition.Seconds is the seconds part of that position.
            if (!Show_Cooties_Bar && MediaPlayer.PlayPosition.Seconds > 25)
            {
                Show_Cooties_Bar = true;
                Bar_X_Target = 128;
            }
            
            // Visualization data has to be fetched on every update for Doctor_Mouth to follow the
            // song.
            MediaPlayer.GetVisualizationData(Vis);
            Doctor_Mouth();
            if (Intro_Wait > 0)//use countdown to design when the doctor's speech should start.
            {
                Intro_Wait--;
                if (Intro_Wait == 0)
                    MediaPlayer.Play(Intro);
            }

            // A skips the talk: the song stops, the meter slides in if it was not already out, and
            // the fade to Play begins.
            if (Control.Buttons.A == ButtonState.Pressed && Old_Control.Buttons.A == ButtonState.Released)
            {
                if (MediaPlayer.State == Microsoft.Xna.Framework.Media.MediaState.Playing)
                    MediaPlayer.Stop();
                Bar_X_Target = 128;
                FadeTo(state.Play);
                MySoundBank.PlayCue("click");
            }
            if (Control.Buttons.Back == ButtonState.Pressed && Old_Control.Buttons.Back == ButtonState.Released ||
                Control.Buttons.B == ButtonState.Pressed && Old_Control.Buttons.B == ButtonState.Released)
            {
                FadeTo(state.Title);
                MySoundBank.PlayCue("click");
            }
        }
        /// <summary>
        /// Draws the doctor at full size with the mouth stretched vertically by Doctor.Mouth,
        /// clamped between 0.1 and 1 so it never vanishes. The big A prompt appears once the meter
        /// is out and the song has stopped.
        /// </summary>
        private void Help_Draw()
        {
            spriteBatch.Draw(
                image_doctor_background,
                new Vector2(1280 / 2, 720 / 2),
                null, Color.White, 0, new Vector2(image_doctor_background.Width / 2, image_doctor_background.Height / 2),
                1.0f, SpriteEffects.None, 0);//doctor bg
            spriteBatch.Draw(
                image_doctor,
                new Vector2(1280 / 2, 720 / 2),
                null, Color.White, 0, new Vector2(image_doctor.Width / 2, image_doctor.Height / 2),
                1.0f, SpriteEffects.None, 0);//doctor body
            spriteBatch.Draw(//doctor mouth.
                image_mouth,
                new Vector2(1280 / 2, 720 / 2) + new Vector2(11, -72),
                null, Color.White, 0, new Vector2(image_mouth.Width / 2, image_mouth.Height / 2),
                new Vector2(1.0f, MathHelper.Clamp(Doctor.Mouth, 0.1f, 1)),
                SpriteEffects.None, 0);
            if (Show_Cooties_Bar)
                Draw_Cooties_Bar();
            if (Show_Cooties_Bar && MediaPlayer.State == Microsoft.Xna.Framework.Media.MediaState.Stopped)
                spriteBatch.Draw(image_big_a, new Vector2(1152 - image_big_a.Width, 648 - image_big_a.Height), null, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 0);
        }
        private void MIROVIA_Init()//when linking to this page, the gamecovers will be loaded into memory
        {
            image_mirovia_back = Content.Load<Texture2D>("MIROVIA/mirovia_back");
            image_mirovia_controls = Content.Load<Texture2D>("MIROVIA/mirovia_controls");
            image_mirovia_arrow = Content.Load<Texture2D>("MIROVIA/mirovia_arrow");
            // Cover files are named cover (0) to cover (55), matching their array index.
            for (int i = 0; i < image_covers.Length; i++)
                image_covers[i] = Content.Load<Texture2D>("MIROVIA/cover (" + i + ")");

            // Browsing starts on the middle cover, index 28.
            MIROVIA.Image = image_covers.Length / 2;

            // The bottom reel gives each cover 1152 / 56 = 20 pixels (integer division), and a
            // Scale of 20 / 1280 = 0.015625 shrinks a 1280-pixel-wide cover to exactly one slot.
            MIROVIA.Width = 1152 / image_covers.Length;
            MIROVIA.Scale = MIROVIA.Width / 1280.0f;
        }
        private void MIROVIA_Nav()//pressing back or b returns to title, pressing a zooms in on the game cover.
        {
            // Only one input acts per update: the else-if chain below ranks the D-pad over the
            // stick, then Back, A and B.
            Control = GamePad.GetState((PlayerIndex)Primary_Pad);

            //doing game selection
            if (MIROVIA.Move_Duration > 0)
            {
                // A slide covers Duration_Max pixels. Each update takes the absolute speed off the
                // remaining distance and adds the signed speed to Move_Amount, which Draw adds to
                // every cover's x.
                MIROVIA.Move_Duration -= Math.Abs(MIROVIA.Move_Speed);
                MIROVIA.Move_Amount += MIROVIA.Move_Speed;
                // The selection changes only when the countdown lands exactly on 0, so
                // Duration_Max must be a whole multiple of both Speed_Dpad and Speed_LS. A
                // negative speed, from Right, moves to the next cover and a positive one, from
                // Left, to the previous, wrapping at both ends.
                if (MIROVIA.Move_Duration == 0)
                {
                    if (MIROVIA.Move_Speed < 0)
                    {
                        MIROVIA.Image++;
                        if (MIROVIA.Image > image_covers.Length - 1)
                            MIROVIA.Image = 0;
                    }
                    else
                    {
                        MIROVIA.Image--;
                        if (MIROVIA.Image < 0)
                            MIROVIA.Image = image_covers.Length - 1;
                    }
                    MIROVIA.Move_Amount = 0;
                }
            }
            else
                MIROVIA.Move_Amount = 0;

            if (Control.DPad.Left == ButtonState.Pressed)
            {
                // A new slide starts only when no slide is running and a zoomed cover has fully
                // shrunk back.
                if (MIROVIA.Zoom_Timer == 0 && MIROVIA.Move_Duration == 0)
                {
                    MIROVIA.Move_Duration = MIROVIA.Duration_Max;
                    MIROVIA.Move_Speed = MIROVIA.Speed_Dpad;
                    MIROVIA.Move_Amount = 0;
                    MySoundBank.PlayCue("nav");
                }
            }
            else if (Control.DPad.Right == ButtonState.Pressed)
            {
                if (MIROVIA.Zoom_Timer == 0 && MIROVIA.Move_Duration == 0)
                {
                    MIROVIA.Move_Duration = MIROVIA.Duration_Max;
                    MIROVIA.Move_Speed = -MIROVIA.Speed_Dpad;
                    MIROVIA.Move_Amount = 0;
                    MySoundBank.PlayCue("nav");
                }
            }
            else if (Control.ThumbSticks.Left.X != 0)
            {
                if (MIROVIA.Zoom_Timer == 0 && MIROVIA.Move_Duration == 0)
                {
                    if (Control.ThumbSticks.Left.X < 0)
                    {
                        MIROVIA.Move_Duration = MIROVIA.Duration_Max;
                        MIROVIA.Move_Speed = MIROVIA.Speed_LS;
                        MIROVIA.Move_Amount = 0;
                        MySoundBank.PlayCue("nav");
                    }
                    if (Control.ThumbSticks.Left.X > 0)
                    {
                        MIROVIA.Move_Duration = MIROVIA.Duration_Max;
                        MIROVIA.Move_Speed = -MIROVIA.Speed_LS;
                        MIROVIA.Move_Amount = 0;
                        MySoundBank.PlayCue("nav");
                    }
                }
            }
            else if (Control.Buttons.Back == ButtonState.Pressed)
            {
                if (Old_Control.Buttons.Back == ButtonState.Released)
                {
                    // Back first closes a zoom and only leaves the screen once Zoom_Timer is back
                    // at 0; B below behaves the same way.
                    if (MIROVIA.Move_Duration == 0 && MIROVIA.Is_Zoomed)
                        MIROVIA.Is_Zoomed = false;
                    else if (MIROVIA.Zoom_Timer == 0)
                        FadeTo(state.Title);
                    MySoundBank.PlayCue("click");
                }
            }
            else if (Control.Buttons.A == ButtonState.Pressed)
            {
                // A toggles the zoom, but only between slides and on a fresh press.
                if (MIROVIA.Move_Duration == 0 && Old_Control.Buttons.A == ButtonState.Released)
                {
                    if (!MIROVIA.Is_Zoomed)
                    {
                        MIROVIA.Is_Zoomed = true;
                        MIROVIA.Zoom_Timer = 0;
                    }
                    else
                        MIROVIA.Is_Zoomed = false;
                    MySoundBank.PlayCue("click");
                }
            }
            else if (Control.Buttons.B == ButtonState.Pressed)
            {
                if (Old_Control.Buttons.B == ButtonState.Released)
                {
                    if (MIROVIA.Move_Duration == 0 && MIROVIA.Is_Zoomed)
                        MIROVIA.Is_Zoomed = false;
                    else if (MIROVIA.Zoom_Timer == 0)
                        FadeTo(state.Title);
                    MySoundBank.PlayCue("click");
                }
            }

            //game zoom
            if (MIROVIA.Is_Zoomed)
            {
                // Zoom_Timer steps up to Zoom_Timer_Max while zoomed and back down to 0
                // afterwards, one step per update, and Draw interpolates the enlarged cover from
                // it.
                if (MIROVIA.Zoom_Timer < MIROVIA.Zoom_Timer_Max)
                    MIROVIA.Zoom_Timer++;
            }
            else
                if (MIROVIA.Zoom_Timer > 0)
                    MIROVIA.Zoom_Timer--;
        }
        private void MIROVIA_Draw()//draws the images as a slider, updates, goes back
        {
            int y = 300;
            int reel_y = 154;

            spriteBatch.Draw(image_mirovia_back, Vector2.Zero, Color.White);
            spriteBatch.Draw(image_mirovia_coin, new Vector2(1280 / 2, 720 / 2 + 107), null, Color.White, MathHelper.ToRadians(Coin), new Vector2(image_mirovia_coin.Width / 2, image_mirovia_coin.Height / 2), 1.0f, SpriteEffects.None, 0);
            spriteBatch.Draw(image_mirovia_logo, new Vector2(1280 / 2, 720 / 2 + 107), null, Color.White, 0, new Vector2(image_mirovia_logo.Width / 2, image_mirovia_logo.Height / 2), 1.0f, SpriteEffects.None, 0);
            spriteBatch.Draw(image_mirovia_bar, new Vector2(1280 / 2 - image_mirovia_bar.Width / 2, 72), Color.White);
            spriteBatch.DrawString(
                Font, Titles[MIROVIA.Image],
                new Vector2(1280 / 2, 72 + image_mirovia_bar.Height / 2),
                Color.White, 0, new Vector2(Font.MeasureString(Titles[MIROVIA.Image]).X / 2, Font.MeasureString("0").Y / 2),
                1.0f, SpriteEffects.None, 0);

            // Covers sit Duration_Max pixels apart at x 640 + (i - Image) * Duration_Max +
            // Move_Amount, so a finished slide shifts the row by exactly one slot. Each cover's
            // scale is 0.25 minus 0.0001 per pixel from the centre, so a cover 300 pixels away is
            // drawn at 0.22.
            int i = 0;
            for (; i < image_covers.Length; i++)
            {
                // During a slide, the cover leaving the centre shrinks from 0.3 toward its row
                // scale and the neighbour in the direction of travel grows toward 0.3. Both are
                // weighted by Move_Duration / Duration_Max, which falls from 1 to 0.
                if (MIROVIA.Move_Duration > 0)
                {
                    if (i == MIROVIA.Image)
                        spriteBatch.Draw(image_covers[i], new Vector2(1280 / 2 + (i * MIROVIA.Duration_Max) - (MIROVIA.Image * MIROVIA.Duration_Max) + MIROVIA.Move_Amount, y), null, Color.White, 0, new Vector2(image_covers[i].Width / 2, image_covers[i].Height / 2), MathHelper.Lerp(0.25f - (0.0001f * Math.Abs((1280 / 2 + (i * MIROVIA.Duration_Max) - (MIROVIA.Image * MIROVIA.Duration_Max) + MIROVIA.Move_Amount) - 1280 / 2)), 0.3f, (float)MIROVIA.Move_Duration / MIROVIA.Duration_Max), SpriteEffects.None, 0);
                    else if (MIROVIA.Move_Amount < 0 && i == MIROVIA.Image + 1)
                        spriteBatch.Draw(image_covers[i], new Vector2(1280 / 2 + (i * MIROVIA.Duration_Max) - (MIROVIA.Image * MIROVIA.Duration_Max) + MIROVIA.Move_Amount, y), null, Color.White, 0, new Vector2(image_covers[i].Width / 2, image_covers[i].Height / 2), MathHelper.Lerp(0.3f, 0.25f - (0.0001f * Math.Abs((1280 / 2 + (i * MIROVIA.Duration_Max) - (MIROVIA.Image * MIROVIA.Duration_Max) + MIROVIA.Move_Amount) - 1280 / 2)), (float)MIROVIA.Move_Duration / MIROVIA.Duration_Max), SpriteEffects.None, 0);
                    else if (MIROVIA.Move_Amount > 0 && i == MIROVIA.Image - 1)
                        spriteBatch.Draw(image_covers[i], new Vector2(1280 / 2 + (i * MIROVIA.Duration_Max) - (MIROVIA.Image * MIROVIA.Duration_Max) + MIROVIA.Move_Amount, y), null, Color.White, 0, new Vector2(image_covers[i].Width / 2, image_covers[i].Height / 2), MathHelper.Lerp(0.3f, 0.25f - (0.0001f * Math.Abs((1280 / 2 + (i * MIROVIA.Duration_Max) - (MIROVIA.Image * MIROVIA.Duration_Max) + MIROVIA.Move_Amount) - 1280 / 2)), (float)MIROVIA.Move_Duration / MIROVIA.Duration_Max), SpriteEffects.None, 0);
                    else
                        spriteBatch.Draw(image_covers[i], new Vector2(1280 / 2 + (i * MIROVIA.Duration_Max) - (MIROVIA.Image * MIROVIA.Duration_Max) + MIROVIA.Move_Amount, y), null, Color.White, 0, new Vector2(image_covers[i].Width / 2, image_covers[i].Height / 2), 0.25f - (0.0001f * Math.Abs((1280 / 2 + (i * MIROVIA.Duration_Max) - (MIROVIA.Image * MIROVIA.Duration_Max) + MIROVIA.Move_Amount) - 1280 / 2)), SpriteEffects.None, 0);
                }
                else
                    spriteBatch.Draw(image_covers[i], new Vector2(1280 / 2 + (i * MIROVIA.Duration_Max) - (MIROVIA.Image * MIROVIA.Duration_Max) + MIROVIA.Move_Amount, y), null, Color.White, 0, new Vector2(image_covers[i].Width / 2, image_covers[i].Height / 2), 0.25f - (0.0001f * Math.Abs((1280 / 2 + (i * MIROVIA.Duration_Max) - (MIROVIA.Image * MIROVIA.Duration_Max) + MIROVIA.Move_Amount) - 1280 / 2)), SpriteEffects.None, 0);
            }
            // The selected cover is drawn again on top at 0.3 when still; during a slide the
            // incoming neighbour is redrawn on top instead, with its index wrapped into range.
            if (MIROVIA.Move_Duration == 0)
                spriteBatch.Draw(image_covers[MIROVIA.Image], new Vector2(1280 / 2, y), null, Color.White, 0, new Vector2(image_covers[MIROVIA.Image].Width / 2, image_covers[MIROVIA.Image].Height / 2), 0.3f, SpriteEffects.None, 0);
            else
            {
                if (MIROVIA.Move_Speed < 0)
                    i = MIROVIA.Image + 1;
                else
                    i = MIROVIA.Image - 1;
                if (i < 0)
                    i = image_covers.Length - 1;
                if (i > image_covers.Length - 1)
                    i = 0;
                spriteBatch.Draw(image_covers[i], new Vector2(1280 / 2 + (i * MIROVIA.Duration_Max) - (MIROVIA.Image * MIROVIA.Duration_Max) + MIROVIA.Move_Amount, y), null, Color.White, 0, new Vector2(image_covers[i].Width / 2, image_covers[i].Height / 2), MathHelper.Lerp(0.3f, 0.25f - (0.0001f * Math.Abs((1280 / 2 + (i * MIROVIA.Duration_Max) - (MIROVIA.Image * MIROVIA.Duration_Max) + MIROVIA.Move_Amount) - 1280 / 2)), (float)MIROVIA.Move_Duration / MIROVIA.Duration_Max), SpriteEffects.None, 0);
            }
            i = 0;
            // Bottom reel: every cover in its 20-pixel slot from x 64, with a green arrow under
            // the selected slot.
            for (; i < image_covers.Length; i++)
            {
                spriteBatch.Draw(image_covers[i], new Vector2(64 + (i * MIROVIA.Width), reel_y), null, Color.White, 0, new Vector2(0, image_covers[i].Height / 2), MIROVIA.Scale, SpriteEffects.None, 0);
            }
            spriteBatch.Draw(image_mirovia_arrow, new Vector2(64 + (image_covers[0].Width / 2 * MIROVIA.Scale) + (MIROVIA.Image * MIROVIA.Width), reel_y + (image_covers[0].Height / 2 * MIROVIA.Scale)), null, Color.LightGreen, 0, new Vector2(image_mirovia_arrow.Width / 2, 0), 1, SpriteEffects.None, 0);

            spriteBatch.Draw(image_mirovia_controls, new Vector2(1280 / 2, 648 - image_mirovia_controls.Height), null, Color.White, 0, new Vector2(image_mirovia_controls.Width / 2, 0), 1, SpriteEffects.None, 0);
            spriteBatch.Draw(image_control_back, new Vector2(1152 - image_control_back.Width, 648 - image_control_back.Height / 2), null, Color.White, 0, new Vector2(0, image_control_back.Height / 2), 1.0f, SpriteEffects.None, 0);
            spriteBatch.DrawString(
                Font, "BACK",
                new Vector2(1152 - image_control_back.Width - 5 - Font.MeasureString("BACK").X * 0.75f , 648 - image_control_back.Height / 2 + 2),
                Color.White, 0, new Vector2(0, Font.MeasureString("0").Y / 2),
                0.75f, SpriteEffects.None, 0);

            // The zoomed cover moves from the row at y 300 to the screen centre and grows from 0.3
            // to full size as Zoom_Timer rises.
            if (MIROVIA.Zoom_Timer > 0)
                spriteBatch.Draw(image_covers[MIROVIA.Image], Vector2.Lerp(new Vector2(1280 / 2, y), new Vector2(1280 / 2, 720 / 2), MIROVIA.Zoom_Timer / MIROVIA.Zoom_Timer_Max), null, Color.White, 0, new Vector2(image_covers[MIROVIA.Image].Width / 2, image_covers[MIROVIA.Image].Height / 2), MathHelper.Lerp(0.3f, 1, MIROVIA.Zoom_Timer / MIROVIA.Zoom_Timer_Max), SpriteEffects.None, 0);
        }
        private void Awards_Nav()//scroll and back
        {
            Control = GamePad.GetState((PlayerIndex)Primary_Pad);

            // Scrolling is on only when the lines need more than the 576 pixels between y 72 and
            // 648. The stick moves the text up to 10 pixels per update, and the clamp keeps
            // Award_Y between 576 - 28 * Comments.Length and 0; with 100 lines the lower bound
            // would be -2224.
            if (Comments.Length * 28 > 576)
            {
                Award_Y += Control.ThumbSticks.Left.Y * 10;
                Award_Y = MathHelper.Clamp(Award_Y, -28 * Comments.Length + 576, 0);
            }

            if (Control.Buttons.Back == ButtonState.Pressed && Old_Control.Buttons.Back == ButtonState.Released ||
                Control.Buttons.B == ButtonState.Pressed && Old_Control.Buttons.B == ButtonState.Released)
            {
                FadeTo(state.Title);
                MySoundBank.PlayCue("click");
            }
        }
        /// <summary>
        /// Draws each line at y 72 + 28 * i + Award_Y and skips lines whose y falls outside 0 to
        /// 1280. The up arrow shows when scrolled away from the top and the down arrow while text
        /// remains below y 648. The stick icon moves up to 10 pixels opposite to the stick.
        /// </summary>
        private void Awards_Draw()
        {
            for (int i = 0; i < Comments.Length; i++)
            {
                if (72 + (i * 28) + Award_Y > 0 && 72 + (i * 28) + Award_Y < 1280)
                spriteBatch.DrawString(
                    Font, Comments[i],
                    new Vector2(128 + image_control_left_stick.Width / 2 + 15, 72 + (i * 28) + Award_Y),
                    Color.White, 0, Vector2.Zero,
                    0.65f, SpriteEffects.None, 0);
            }
            if(Award_Y < 0)
                spriteBatch.Draw(image_menu_pointer, new Vector2(128, 72), null, Color.White, MathHelper.ToRadians(-90), new Vector2(image_menu_pointer.Width / 2, image_menu_pointer.Height / 2), 1, SpriteEffects.None, 0);
            if(Comments.Length * 28 + Award_Y > 576)
                spriteBatch.Draw(image_menu_pointer, new Vector2(128, 648), null, Color.White, MathHelper.ToRadians(90), new Vector2(image_menu_pointer.Width / 2, image_menu_pointer.Height / 2), 1, SpriteEffects.None, 0);

            if (Comments.Length * 28 > 576)
                spriteBatch.Draw(image_control_left_stick, new Vector2(128, 360 + (Control.ThumbSticks.Left.Y * -10)), null, Color.White, 0, new Vector2(image_control_left_stick.Width / 2, image_control_left_stick.Height / 2), 1.0f, SpriteEffects.None, 0);
        }
        private void Play_Nav()//if pausing call pause, get controls.  if not pausing then do normal game.
        {
            Control = GamePad.GetState((PlayerIndex)Primary_Pad);

            // A disconnected Primary_Pad queues a message box, which halts game logic until it is
            // closed.
            if (!Control.IsConnected)
                Error_Call((PlayerIndex)Primary_Pad, "GAMEPAD " + (Primary_Pad + 1) + " DISCONNECTED", "Your Xbox 360 Gamepad has become disconnected!", new List<String>() { "Ok" }, Microsoft.Xna.Framework.GamerServices.MessageBoxIcon.Alert);

            if (!Pause)
            {
                // Start pauses the music cue and plays the pause video from its start.
                if (Control.Buttons.Start == ButtonState.Pressed && Old_Control.Buttons.Start == ButtonState.Released)
                {
                    Pause_Game();
                    MySoundBank.PlayCue("click");
                    player.Play(video);
                }
            }
            else
            {
                if (Control.Buttons.Start == ButtonState.Pressed && Old_Control.Buttons.Start == ButtonState.Released ||
                    Control.Buttons.B == ButtonState.Pressed && Old_Control.Buttons.B == ButtonState.Released)
                {
                    Old_Control = Control;//fixes an IsPressed glitch
                    UnPause_Game();
                    MySoundBank.PlayCue("click");
                }
                else if (Control.Buttons.A == ButtonState.Pressed && Old_Control.Buttons.A == ButtonState.Released)
                {
                    // A on the pause screen switches the video's volume between 0 and 1.
                    if (player.Volume == 1)
                        player.Volume = 0;
                    else
                        player.Volume = 1;
                    MySoundBank.PlayCue("click");
                }
                // Pause_Counter cycles from 0 to 30 for the blinking PAUSE label, which is drawn
                // while it is below 15.
                Pause_Counter++;
                if (Pause_Counter > 30)
                    Pause_Counter = 0;
            }

            // Section timeline while not paused: a running minigame takes all the input; otherwise
            // the section waits, plays its voice, steps through its images and then raises its
            // prompt.
            if (!Pause)
            {
                if (Minigame.Active)
                    Minigame_Move();
                else
                {
                    // After a hit the scene holds until the hit or lose voice ends; then
                    // Just_Got_Cooties clears, and if the hit was fatal the game fades to the
                    // title.
                    if (!Section.Just_Got_Cooties)
                    {
                        // Wait_To_Play gives 30 quiet updates after entering a section, then plays
                        // the voice cue named after the section number, plus the Win song on
                        // section 59.
                        if (Section.Wait_To_Play > 0)
                        {
                            Section.Wait_To_Play--;
                            if (Section.Wait_To_Play == 0)
                            {
                                Say(Section.Number + "");
                                if (Section.Number == 59)
                                    MediaPlayer.Play(Win);
                            }
                        }
                        else if (Section.Frame < Stat[Section.Number].Count - 1)
                        {
                            // Each image stays for Section.Interval updates, then crossfades to
                            // the next one with a new drift direction.
                            Section.Counter++;
                            if (Section.Counter >= Section.Interval)
                            {
                                Fade_Screens();
                                Section.Frame++;
                                New_Direction();
                            }
                        }
                        else if (!VO.IsPlaying && !Text.Active)
                        {
                            if (Flow[Section.Number].Option_A == null)//continue a level
                                Text = new text("Continue");

                            else if (Flow[Section.Number].Option_A != "BATTLE")
                                Text = new text(Flow[Section.Number].Option_A, Flow[Section.Number].Option_B);
                            else
                            {
                                // BATTLE rows start the minigame. Its Target falls from 340 to 240
                                // in steps of 20 across sections 13, 19, 25, 34, 41 and 44; a
                                // lower Target sits higher on screen, and the wand rises 3 pixels
                                // per press until it passes it.
                                Minigame.Active = true;
                                if (Section.Number == 13)
                                    Minigame = new minigame(340);
                                if (Section.Number == 19)
                                    Minigame = new minigame(320);
                                if (Section.Number == 25)
                                    Minigame = new minigame(300);
                                if (Section.Number == 34)
                                    Minigame = new minigame(280);
                                if (Section.Number == 41)
                                    Minigame = new minigame(260);
                                if (Section.Number == 44)
                                    Minigame = new minigame(240);
                            }
                        }
                        // The image keeps drifting while images remain or the voice is still
                        // speaking, and stops once only the prompt is left.
                        if (Section.Frame < Stat[Section.Number].Count - 1 || VO.IsPlaying)
                            Section.Position += Section.Direction;
                    }
                    else if (!VO.IsPlaying)
                    {
                        Section.Just_Got_Cooties = false;
                        if (Lose)
                            FadeTo(state.Title);
                    }

                    // The doctor, the prompt and the fade counters also update during the hold
                    // after a hit, as long as no minigame is running.
                    Doctor_Move();
                    Text_Move();
                    if (Minigame.Fade > 0)
                        Minigame.Fade--;
                    if (Section.Fade_Old < Section.Fade_Max)
                        Section.Fade_Old++;
                    if (Section.Fade_New < Section.Fade_Max)
                        Section.Fade_New++;

                    if (Section.Number == 59)
                    {
                        MediaPlayer.GetVisualizationData(Vis);
                        Doctor_Mouth();
                    }
                }
                // The meter closes a tenth of the remaining gap each update: heading from 0 to 0.1
                // it reads 0.01, then 0.019.
                Cooties += (Cooties_Target - Cooties) / 10;
                
                // Stops any song still playing once the first section is under way.
                if (Section.Number == 1 && MediaPlayer.State == Microsoft.Xna.Framework.Media.MediaState.Playing)
                    MediaPlayer.Stop();
            }
            // Back asks to quit through a WARNING box, whose second button Error_Show treats as
            // Return To Title Screen; this also works while paused.
            if (Control.Buttons.Back == ButtonState.Pressed && Old_Control.Buttons.Back == ButtonState.Released)
            {
                Error_Call((PlayerIndex)Primary_Pad, "WARNING", "QUIT GAME?", new List<String>() { "Keep Playing", "Return To Title Screen" }, Microsoft.Xna.Framework.GamerServices.MessageBoxIcon.Warning);
                MySoundBank.PlayCue("click");
            }
        }
        /// <summary>
        /// When not paused, draws the current screen image drifting and fading in, the previous
        /// image fading out over it, then the minigame and the sliding doctor; section 59 shows the
        /// lip-synced doctor instead of a screen image. When paused by the player, shows the pause
        /// video and its controls; when paused by the Guide, nothing of the game is drawn.
        /// </summary>
        private void Play_Draw()
        {
            if (!Pause)//NOT PAUSED
            {
                if (Section.Number == 59)
                {
                    //game background
                    spriteBatch.Draw(
                        image_doctor_background,
                        new Vector2(1280 / 2, 720 / 2),
                        null, Color.White, 0, new Vector2(image_doctor_background.Width / 2, image_doctor_background.Height / 2),
                        1.0f, SpriteEffects.None, 0);
                    //doctor body
                    spriteBatch.Draw(
                        image_doctor,
                        new Vector2(1280 / 2, 720 / 2),
                        null, Color.White, 0, new Vector2(image_doctor.Width / 2, image_doctor.Height / 2),
                        1.0f, SpriteEffects.None, 0);
                    //doctor mouth.
                    spriteBatch.Draw(
                        image_mouth,
                        new Vector2(1280 / 2, 720 / 2) + new Vector2(11, -72),
                        null, Color.White, 0, new Vector2(image_mouth.Width / 2, image_mouth.Height / 2),
                        new Vector2(1.0f, MathHelper.Clamp(Doctor.Mouth, 0.1f, 1)),
                        SpriteEffects.None, 0);
                }
                else
                    //IMAGE MAIN
                    spriteBatch.Draw(
                        image_screen[Stat[Section.Number][Section.Frame]],
                        Section.Position,
                        null, Color.White * MathHelper.Lerp(0, 1, Section.Fade_New / Section.Fade_Max), 0, new Vector2(image_screen[Stat[Section.Number][Section.Frame]].Width / 2, image_screen[Stat[Section.Number][Section.Frame]].Height / 2),
                        1.0f, SpriteEffects.None, 0);

                //IMAGE OLD
                if (Section.Old_Screen != null)
                    spriteBatch.Draw(
                        Section.Old_Screen,
                        Section.Old_Position,
                        null, Color.White * MathHelper.Lerp(1, 0, Section.Fade_Old / Section.Fade_Max), 0, new Vector2(Section.Old_Screen.Width / 2, Section.Old_Screen.Height / 2),
                        1.0f, SpriteEffects.None, 0);

                //minigame
                Minigame_Draw();

                //Doctor
                Doctor_Draw();

            }
            else if (!Guide_Paused)//PAUSED
            {
                // The frame is fetched only while the video is playing or paused; otherwise the
                // last fetched frame in videoTexture is drawn again.
                if (player.State != Microsoft.Xna.Framework.Media.MediaState.Stopped)
                    videoTexture = player.GetTexture();
                if(videoTexture != null)
                    spriteBatch.Draw(
                        videoTexture,
                        new Vector2(1280 / 2, 720 / 2),
                        null, Color.White, 0, new Vector2(videoTexture.Width / 2, videoTexture.Height / 2),
                        1.0f, SpriteEffects.None, 0);
                // The pause controls are laid out along the video's bottom edge, at y 720 / 2 +
                // videoTexture.Height / 2.
                spriteBatch.Draw(image_mirovia_bar, new Vector2(1280 / 2 - image_mirovia_bar.Width / 2, 720 / 2 + videoTexture.Height / 2 - image_mirovia_bar.Height / 2), Color.White);
                if (Pause_Counter < 15)
                    spriteBatch.DrawString(Font, "PAUSE", new Vector2(1280 / 2 - Font.MeasureString("PAUSE").X / 2, 720 / 2 + videoTexture.Height / 2 - Font.MeasureString("0").Y / 2 + 2), Color.Yellow, 0, Vector2.Zero, 1, SpriteEffects.None, 0);
                spriteBatch.Draw(image_control_b, new Vector2(1152 - image_control_b.Width, 720 / 2 + videoTexture.Height / 2 - image_control_b.Height / 2), Color.White);
                spriteBatch.DrawString(Font, "RETURN TO GAME", new Vector2(1152 - image_control_b.Width - 5 - Font.MeasureString("RETURN TO GAME").X, 720 / 2 + videoTexture.Height / 2 - Font.MeasureString("0").Y / 2 + 2), Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 0);
                spriteBatch.Draw(image_control_back, new Vector2(128, 720 / 2 + videoTexture.Height / 2 - image_control_back.Height / 2), Color.White);
                spriteBatch.DrawString(Font, "QUIT GAME", new Vector2(128 + image_control_back.Width + 5, 720 / 2 + videoTexture.Height / 2 - Font.MeasureString("0").Y / 2 + 2), Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 0);
                spriteBatch.Draw(image_video_title, new Vector2(1280 / 2, 72), null, Color.White, 0, new Vector2(image_video_title.Width / 2, 0), 1, SpriteEffects.None, 0);
                spriteBatch.Draw(image_control_a, new Vector2(128 + image_control_a.Width / 2, 72 + image_control_a.Height / 2), null, Color.White, 0, new Vector2(image_control_a.Width / 2, image_control_a.Height / 2), 1.0f, SpriteEffects.None, 0);
                if(player.Volume == 0)
                    spriteBatch.Draw(image_volume0, new Vector2(128 + image_control_a.Width + 5, 72 + image_control_a.Height / 2), null, Color.White, 0, new Vector2(0, image_volume0.Height / 2), 1.0f, SpriteEffects.None, 0);
                else
                    spriteBatch.Draw(image_volume1, new Vector2(128 + image_control_a.Width + 5, 72 + image_control_a.Height / 2), null, Color.White, 0, new Vector2(0, image_volume1.Height / 2), 1.0f, SpriteEffects.None, 0);
            }
        }
        /// <summary>
        /// Draws the meter at Bar_X: a dark red 50 by 425 bar from y 72 to 497, with a red fill
        /// rising from the bottom. Cooties 0.5 gives a fill starting at y 284 with height 212 (both
        /// truncated), and the top and bottom art is centred on the bar at y 284.5.
        /// </summary>
        private void Draw_Cooties_Bar()
        {
            //cooties meter
            spriteBatch.Draw(image_bar_bottom, new Vector2((int)Bar_X + 25, 72 + 425 / 2f), null, Color.White, 0, new Vector2(image_bar_bottom.Width / 2, image_bar_bottom.Height / 2), 1.0f, SpriteEffects.None, 0);
            spriteBatch.Draw(image_box, new Rectangle((int)Bar_X, 72, 50, 425), new Color(64, 0, 0));
            spriteBatch.Draw(image_box, new Rectangle((int)Bar_X, (int)MathHelper.Lerp(497, 72, Cooties), 50, (int)MathHelper.Lerp(0, 425, Cooties)), Color.Red);
            spriteBatch.Draw(image_bar_top, new Vector2((int)Bar_X + 25, 72 + 425 / 2f), null, Color.White, 0, new Vector2(image_bar_top.Width / 2, image_bar_top.Height / 2), 1.0f, SpriteEffects.None, 0);
        }
        /// <summary>
        /// Reads the prompt's A and B answers and moves the box toward its target height each
        /// update, closing a fifth of the gap.
        /// </summary>
        private void Text_Move()
        {
            if (Text.Active)
            {
                // A follows From_To[1]. Get_Cooties is read from the destination row, not the
                // current one. An answered prompt (sliding out to 790) takes no more presses.
                if (Text.Target_Y != 790 && Control.Buttons.A == ButtonState.Pressed && Old_Control.Buttons.A == ButtonState.Released)
                {
                    // On section 59, A ends the game: the Win song stops and the fade to the title
                    // starts, with no move to another section.
                    if (Section.Number == 59)
                    {
                        if (MediaPlayer.State == Microsoft.Xna.Framework.Media.MediaState.Playing)
                            MediaPlayer.Stop();
                        FadeTo(state.Title);
                    }
                    else
                    {
                        // Leaving section 58 slides the meter back off screen to x -102.
                        if (Section.Number == 58)
                            Bar_X_Target = -102;
                        if (
                            Flow[Flow[Section.Number].From_To[1]].Get_Cooties)
                            Increase_Cooties();
                        Text.Target_Y = 790;
                        // Fade_Screens runs before Section.Number changes so its snapshot shows
                        // the image of the section being left.
                        Fade_Screens();
                        Section.Number = Flow[Section.Number].From_To[1];
                        Init_Section();
                    }
                }
                // B exists only on rows with three entries. It is tested after A in the same
                // update, so the 790 check also stops B from acting on the row that A has just
                // moved to.
                if (Text.Target_Y != 790 &&
                    Flow[Section.Number].From_To.Count == 3 &&
                    Control.Buttons.B == ButtonState.Pressed && Old_Control.Buttons.B == ButtonState.Released)
                {
                    if (
                        Flow[Flow[Section.Number].From_To[2]].Get_Cooties)
                        Increase_Cooties();
                    Text.Target_Y = 790;
                    Fade_Screens();
                    Section.Number = Flow[Section.Number].From_To[2];
                    Init_Section();
                }

                Text.Y += (Text.Target_Y - Text.Y) / 5;
                // Once sliding out, the box turns inactive within one pixel of 790, which lets
                // Play_Nav raise the next prompt.
                if (Text.Target_Y == 790 && Text.Target_Y - Text.Y < 1)
                    Text.Active = false;
            }
        }
        /// <summary>
        /// Draws the prompt box at Text.Y and hides the answers once it starts sliding out. A
        /// single option sits beside the A icon; two options sit 25 pixels above and below with A
        /// and B icons. Each line is drawn twice, first as a 25% black shadow offset 2 pixels down
        /// and right.
        /// </summary>
        private void Text_Draw()
        {
            if (Text.Active)
            {
                //draw the text box
                spriteBatch.Draw(
                    image_text_bar,
                    new Vector2(640, Text.Y),
                    null, Color.White, 0, new Vector2(image_text_bar.Width / 2, image_text_bar.Height / 2),
                    1f, SpriteEffects.None, 0);

                if (Text.Target_Y != 790)
                {
                    if (Text.Text_B == null)
                    {
                        spriteBatch.Draw(image_control_a, new Vector2(128, Text.Y), null, Color.White, 0, new Vector2(image_control_a.Width / 2, image_control_a.Height / 2), 1.0f, SpriteEffects.None, 0);
                        spriteBatch.DrawString(
                            Font2, Text.Text_A,
                            new Vector2(128 + (image_control_a.Width / 2) + 5 + 2, Text.Y + 4 + 2),
                            Color.Black * 0.25f, 0, new Vector2(0, Font2.MeasureString("0").Y / 2),
                            1, SpriteEffects.None, 0);
                        spriteBatch.DrawString(
                            Font2, Text.Text_A,
                            new Vector2(128 + (image_control_a.Width / 2) + 5, Text.Y + 4),
                            Color.White, 0, new Vector2(0, Font2.MeasureString("0").Y / 2),
                            1, SpriteEffects.None, 0);
                    }
                    else
                    {
                        spriteBatch.Draw(image_control_a, new Vector2(128, Text.Y - 25), null, Color.White, 0, new Vector2(image_control_a.Width / 2, image_control_a.Height / 2), 1.0f, SpriteEffects.None, 0);
                        spriteBatch.DrawString(
                            Font2, Text.Text_A,
                            new Vector2(128 + (image_control_a.Width / 2) + 5 + 2, Text.Y - 25 + 4 + 2),
                            Color.Black * 0.25f, 0, new Vector2(0, Font2.MeasureString("0").Y / 2),
                            1, SpriteEffects.None, 0);
                        spriteBatch.DrawString(
                            Font2, Text.Text_A,
                            new Vector2(128 + (image_control_a.Width / 2) + 5, Text.Y - 25 + 4),
                            Color.White, 0, new Vector2(0, Font2.MeasureString("0").Y / 2),
                            1, SpriteEffects.None, 0);

                        spriteBatch.Draw(image_control_b, new Vector2(128, Text.Y + 25), null, Color.White, 0, new Vector2(image_control_b.Width / 2, image_control_b.Height / 2), 1.0f, SpriteEffects.None, 0);
                        spriteBatch.DrawString(
                            Font2, Text.Text_B,
                            new Vector2(128 + (image_control_b.Width / 2) + 5 + 2, Text.Y + 25 + 4 + 2),
                            Color.Black * 0.25f, 0, new Vector2(0, Font2.MeasureString("0").Y / 2),
                            1, SpriteEffects.None, 0);
                        spriteBatch.DrawString(
                            Font2, Text.Text_B,
                            new Vector2(128 + (image_control_b.Width / 2) + 5, Text.Y + 25 + 4),
                            Color.White, 0, new Vector2(0, Font2.MeasureString("0").Y / 2),
                            1, SpriteEffects.None, 0);
                    }
                }
            }
        }
        /// <summary>
        /// Each fresh A press lifts the wand 3 pixels, and passing above Target wins and moves to
        /// From_To[1]. Minigame.Time counts down every update, and reaching 0 loses, adding cooties
        /// directly and moving to From_To[2], so a loss does not depend on the destination row's
        /// Get_Cooties flag. Big flips every 3 updates to pulse the A cue.
        /// </summary>
        private void Minigame_Move()
        {
            if (Control.Buttons.A == ButtonState.Pressed && Old_Control.Buttons.A == ButtonState.Released)
            {
                Minigame.Y -= 3;
                if (Minigame.Y < Minigame.Target)
                {
                    Minigame.Active = false;
                    Fade_Screens();
                    Section.Number = Flow[Section.Number].From_To[1];
                    Init_Section();
                }
            }

            Minigame.Time--;
            if (Minigame.Time <= 0)
            {
                Minigame.Active = false;
                Increase_Cooties();
                Fade_Screens();
                Section.Number = Flow[Section.Number].From_To[2];
                Init_Section();
            }

            // Fade climbs to Fade_Max while the minigame runs and Play_Nav lowers it afterwards,
            // sliding the pieces in and out.
            if (Minigame.Fade < Minigame.Fade_Max)
                Minigame.Fade++;

            Minigame.Toggle++;
            if (Minigame.Toggle >= 3)
            {
                Minigame.Toggle = 0;
                Minigame.Big = !Minigame.Big;
            }
        }
        /// <summary>
        /// Draws while the minigame runs or is still fading out, placing every piece by Fade /
        /// Fade_Max. The wand drops in from 500 pixels above, the target rises from the bottom, the
        /// timer meter slides in from the right edge to x 1102, and the A cue slides in from the
        /// left. The wand's origin is its bottom centre, so Minigame.Y is the height of its lower
        /// edge.
        /// </summary>
        private void Minigame_Draw()
        {
            if (Minigame.Active || Minigame.Fade > 0)
            {
                //background
                spriteBatch.Draw(
                    image_hand,
                    Vector2.Zero,
                    Color.White * MathHelper.Lerp(0, 1, Minigame.Fade / Minigame.Fade_Max));
                //wand
                spriteBatch.Draw(
                    image_point,
                    new Vector2(1280 / 2, Minigame.Y + MathHelper.Lerp(-500, 0, Minigame.Fade / Minigame.Fade_Max)),
                    null, Color.White, 0, new Vector2(image_point.Width / 2, image_point.Height),
                    1f, SpriteEffects.None, 0);
                //target
                spriteBatch.Draw(
                    image_target,
                    new Vector2(1280 / 2, Minigame.Target + MathHelper.Lerp(720 - Minigame.Target, 0, Minigame.Fade / Minigame.Fade_Max)),
                    null, Color.White, 0, new Vector2(image_target.Width / 2, image_target.Height / 2),
                    1.0f, SpriteEffects.None, 0);
                //meter
                spriteBatch.Draw(image_box, new Rectangle((int)MathHelper.Lerp(1280, 1102, Minigame.Fade / Minigame.Fade_Max), 72, 50, 425), Color.Blue);
                // The green fill is Time / Time_Max of the bar and sinks toward the bottom as time
                // runs out.
                spriteBatch.Draw(image_box, new Rectangle((int)MathHelper.Lerp(1280, 1102, Minigame.Fade / Minigame.Fade_Max), (int)MathHelper.Lerp(497, 72, Minigame.Time / Minigame.Time_Max), 50, (int)MathHelper.Lerp(0, 425, Minigame.Time / Minigame.Time_Max)), new Color(0, 255, 0));
                spriteBatch.Draw(image_bar_top, new Vector2(MathHelper.Lerp(1280 + 25, 1102 + 25, Minigame.Fade / Minigame.Fade_Max), 72 + 425 / 2f), null, Color.White, 0, new Vector2(image_bar_top.Width / 2, image_bar_top.Height / 2), 1.0f, SpriteEffects.None, 0);
                //cue
                if (Minigame.Big)
                    spriteBatch.Draw(image_big_a, new Vector2(MathHelper.Lerp(-image_big_a.Width / 2, 128 + image_big_a.Width / 2, Minigame.Fade / Minigame.Fade_Max), Minigame.Target), null, Color.White, 0, new Vector2(image_big_a.Width / 2, image_big_a.Height / 2), 1f, SpriteEffects.None, 0);
                else
                {
                    spriteBatch.Draw(image_big_a, new Vector2(MathHelper.Lerp(-image_big_a.Width / 2, 128 + image_big_a.Width / 2, Minigame.Fade / Minigame.Fade_Max), Minigame.Target), null, Color.White, 0, new Vector2(image_big_a.Width / 2, image_big_a.Height / 2), 0.9f, SpriteEffects.None, 0);//shadow1
                    spriteBatch.Draw(image_big_a, new Vector2(MathHelper.Lerp(-image_big_a.Width / 2, 128 + image_big_a.Width / 2, Minigame.Fade / Minigame.Fade_Max), Minigame.Target), null, Color.Black * 0.25f, 0, new Vector2(image_big_a.Width / 2, image_big_a.Height / 2), 0.9f, SpriteEffects.None, 0);//shadow2
                }
            }
        }
        /// <summary>
        /// Stops the current voice at once and replaces VO. The text stop loads the intro cue
        /// without playing it, leaving VO idle; any other text is played as a cue name, so section
        /// numbers, hit and lose must all be cue names in the sound bank.
        /// </summary>
        private void Say(String text)
        {
            VO.Stop(AudioStopOptions.Immediate);
            if (text == "stop")
                VO = MySoundBank.GetCue("intro");
            else
            {
                VO = MySoundBank.GetCue(text);
                VO.Play();
            }
        }
        private void Init_Section()//you enter a level, init things.
        {
            // Frame starts at 1 because element 0 of a Stat row is the length, not an image.
            Section.Frame = 1;
            Section.Wait_To_Play = 30;
            // Interval is updates per image: seconds times 60, divided by the number of images.
            // Row 10, {34, 23, 24}, gives 34 * 60 / 2 = 1020 updates per image.
            Section.Interval = (int)((Stat[Section.Number][0] * 60) / ((float)Stat[Section.Number].Count - 1));
            New_Direction();
        }
        private void New_Direction()//random direction
        {
            Section.Position = new Vector2(1280 / 2, 720 / 2);
            // Recentres the image and picks a whole-degree angle from 0 to 359; MyMath.GetVector's
            // vector for that angle, divided by 15, is added to the position on each update.
            Section.Direction = MyMath.GetVector(MathHelper.ToRadians(MyMath.GetRandomInteger(0, 359))) / 15;
        }
        private void Fade_Screens()//get snapshots of each screen and overlap for a fade
        {
            Section.Fade_Old = 0;
            Section.Fade_New = 0;
            // This must run before Section.Frame or Section.Number changes, since the snapshot
            // reads the current frame's image.
            Section.Old_Screen = image_screen[Stat[Section.Number][Section.Frame]];
            Section.Counter = 0;
            Section.Old_Position = Section.Position;
        }
        /// <summary>
        /// Adds a tenth to the meter target and plays hit; once the target passes 1 it is clamped
        /// to 1, Lose is set and lose plays instead. Nine hits reach only 0.9, so losing takes at
        /// least ten. Just_Got_Cooties makes Play_Nav hold the scene until that voice ends.
        /// </summary>
        private void Increase_Cooties()
        {
            Section.Just_Got_Cooties = true;
            Cooties_Target += 0.1f;
            if (Cooties_Target > 1)
            {
                Lose = true;
                Cooties_Target = 1;
                Say("lose");
            }
            else
                Say("hit");
        }
        /// <summary>
        /// The small doctor slides in until its half-size image ends at x 1152 while a hit or lose
        /// voice plays, and otherwise slides back to x 1280, off screen, closing a fifth of the gap
        /// each update.
        /// </summary>
        private void Doctor_Move()
        {
            if (VO.IsPlaying && (VO.Name == "hit" || VO.Name == "lose"))
                Doctor.Target_X = 1152 - (image_doctor.Width * 0.5f);
            else
                Doctor.Target_X = 1280;
            Doctor.X += (Doctor.Target_X - Doctor.X) / 5;
        }
        /// <summary>
        /// Draws the doctor at half size from its top-left corner at (Doctor.X, 72). The mouth uses
        /// the same (11, -72) offset from the body centre as Help_Draw, halved to match, and keeps
        /// a fixed 0.5 scale here.
        /// </summary>
        private void Doctor_Draw()
        {
            spriteBatch.Draw(image_doctor, new Vector2(Doctor.X, 72), null, Color.White, 0, Vector2.Zero, 0.5f, SpriteEffects.None, 0);
            spriteBatch.Draw(image_mouth, new Vector2(Doctor.X + (image_doctor.Width / 2 * 0.5f), 72 + (image_doctor.Height / 2 * 0.5f)) + (new Vector2(11, -72) * 0.5f), null, Color.White, 0, new Vector2(image_mouth.Width / 2, image_mouth.Height / 2), 0.5f, SpriteEffects.None, 0);
        }
        /// <summary>
        /// Turns the song's loudness into a mouth opening: the visualization frequencies are
        /// summed, clamped to 0 to 100 and mapped by truncation to an index from 0 to 4. A sum of
        /// 60 gives 2.4, index 2, opening 0.25; 100 or more gives index 4, fully open; anything
        /// below 50 lands on the first two entries and stays nearly closed.
        /// </summary>
        private void Doctor_Mouth()
        {
            float[] frames = { 0.1f, 0.1f, 0.25f, 0.5f, 1f };
            float target = Vis.Frequencies.Sum();
            target = MathHelper.Clamp(target, 0, 100);
            Doctor.Mouth = frames[(int)MathHelper.Lerp(0, 4, (target / 100))];
        }
        private void Highscores_Nav()//pressing back or b gets you back.
        {
            Control = GamePad.GetState((PlayerIndex)Primary_Pad);

            // Leaving is blocked while a save is counting down.
            if (SaveGameRequested == 0 && (Control.Buttons.Back == ButtonState.Pressed && Old_Control.Buttons.Back == ButtonState.Released ||
                Control.Buttons.B == ButtonState.Pressed && Old_Control.Buttons.B == ButtonState.Released))
            {
                FadeTo(state.Title);
                MySoundBank.PlayCue("click");
            }
        }
        /// <summary>
        /// Draws the table with names right-aligned at x 540, scores centred at 640 and chains
        /// left-aligned at 740, one row every 42 pixels from y 255. Names use the scale
        /// Highscores_Init worked out, and the Back hint is hidden while saving.
        /// </summary>
        private void Highscores_Draw()
        {
            spriteBatch.DrawString(
                Font, "NAME",
                new Vector2(540, 213),
                new Color(128, 0, 0), 0, new Vector2(Font.MeasureString("NAME").X, Font.MeasureString("0").Y / 2),
                0.6f, SpriteEffects.None, 0);
            spriteBatch.DrawString(
                Font, "SCORE",
                new Vector2(1280 / 2, 213),
                new Color(128, 0, 0), 0, new Vector2(Font.MeasureString("SCORE").X / 2, Font.MeasureString("0").Y / 2),
                0.6f, SpriteEffects.None, 0);
            spriteBatch.DrawString(
                Font, "CHAIN",
                new Vector2(740, 213),
                new Color(128, 0, 0), 0, new Vector2(0, Font.MeasureString("0").Y / 2),
                0.6f, SpriteEffects.None, 0);
            for (int i = 0; i < Highscore.Score.Length; i++)
            {
                spriteBatch.DrawString(
                    Font, Highscore.Score[i].Name,
                    new Vector2(540, i * 42 + 255),
                    Color.White, 0, new Vector2(Font.MeasureString(Highscore.Score[i].Name).X, Font.MeasureString("0").Y / 2),
                    Highscore.Scale[i], SpriteEffects.None, 0);
                spriteBatch.DrawString(
                    Font, Highscore.Display[i],
                    new Vector2(1280 / 2, i * 42 + 255),
                    Color.White, 0, new Vector2(Font.MeasureString(Highscore.Display[i]).X / 2, Font.MeasureString("0").Y / 2),
                    0.75f, SpriteEffects.None, 0);
                spriteBatch.DrawString(
                    Font, Highscore.Score[i].Score2.ToString(),
                    new Vector2(740, i * 42 + 255),
                    Color.White, 0, new Vector2(0, Font.MeasureString("0").Y / 2),
                    0.75f, SpriteEffects.None, 0);
            }
            if (SaveGameRequested == 0)
            {
                spriteBatch.Draw(image_control_back, new Vector2(1152 - image_control_back.Width, 648 - image_control_back.Height / 2), null, Color.White, 0, new Vector2(0, image_control_back.Height / 2), 1.0f, SpriteEffects.None, 0);
                spriteBatch.DrawString(
                    Font, "BACK",
                    new Vector2(1152 - image_control_back.Width - 5 - Font.MeasureString("BACK").X * 0.75f, 648 - image_control_back.Height / 2 + 2),
                    Color.White, 0, new Vector2(0, Font.MeasureString("0").Y / 2),
                    0.75f, SpriteEffects.None, 0);
            }
        }
        private void Highscores_Init()//score text and name scale for each row of the table
        {
            // A name measuring 600 pixels gets 412 / 600, about 0.69; one measuring 300 would get
            // 1.37, which is capped at 0.75.
            for (int i = 0; i < Highscore.Score.Length; i++)
            {
                Highscore.Display[i] = Highscore.Score[i].Score1.ToString();
                // Names are right-aligned at x 540; a long one shrinks so it stays right of x 128.
                Highscore.Scale[i] = Math.Min(0.75f, 412 / Font.MeasureString(Highscore.Score[i].Name).X);
            }
        }
        /// <summary>
        /// Runs name entry over several calls. The first call flags a new entry when Score1 beats
        /// last place; the keyboard is then opened and polled, and the name goes into the last slot
        /// before the table is resorted. On the next call New is false while Entered is still true,
        /// so a save is scheduled 30 updates ahead and the fade to Highscores starts, which
        /// FadeScreen holds until the save is done. With no new score it fades straight to the
        /// title.
        /// </summary>
        private void Highscores_Name_Entry()//when making your name
        {
            if (Highscore.Keyboard_Result == null)//do once
            {
                Highscore.New = false;//check if new high score
                if (!Highscore.Entered && Score1 > Highscore.Score[Highscore.Score.Length - 1].Score1)//if so, time to enter name
                {
                    Highscore.Entered = true;
                    Highscore.New = true;
                }
            }

            if (!Highscore.New && Highscore.Entered)//when finished entering name, save to disk and do not check ever again
            {
                Highscore.Entered = false;
                SaveGameRequested = 30;
            }

            if (Highscore.New)//repeated until highscore name is entered.  this determines when to exit the screen.
            {
                if (Highscore.Keyboard_Result == null)//do once
                {
                    try
                    {
                        // The keyboard is pre-filled with the gamertag, or with Player and the
                        // zero-based pad index when no one is signed in, so the first pad gives
                        // Player 0.
                        if (Microsoft.Xna.Framework.GamerServices.Gamer.SignedInGamers[(PlayerIndex)Primary_Pad] == null)
                            Highscore.Keyboard_Result = Microsoft.Xna.Framework.GamerServices.Guide.BeginShowKeyboardInput((PlayerIndex)Primary_Pad, "NEW HIGHSCORE!", "Enter Name", "Player " + Primary_Pad, null, null);
                        else
                            Highscore.Keyboard_Result = Microsoft.Xna.Framework.GamerServices.Guide.BeginShowKeyboardInput((PlayerIndex)Primary_Pad, "NEW HIGHSCORE!", "Enter Name", Microsoft.Xna.Framework.GamerServices.Gamer.SignedInGamers[(PlayerIndex)Primary_Pad].Gamertag, null, null);
                    }
                    catch
                    {//error, cancel request by player in a way that prevents the game from crashing or trapping
                        Highscore.Entered = false;
                    }
                }
                else//called whenever name request is being asked
                {
                    if (Highscore.Keyboard_Result.IsCompleted)//execute when the player selects the letters
                    {
                        String name = Microsoft.Xna.Framework.GamerServices.Guide.EndShowKeyboardInput(Highscore.Keyboard_Result);
                        if (name == null)
                        {//set name anyway
                            if (Microsoft.Xna.Framework.GamerServices.Gamer.SignedInGamers[(PlayerIndex)Primary_Pad] == null)
                                name = "Player " + Primary_Pad;
                            else
                                name = Microsoft.Xna.Framework.GamerServices.Gamer.SignedInGamers[(PlayerIndex)Primary_Pad].Gamertag;
                        }
                        // Only the first 15 characters of the name are kept.
                        if (name.Length > 15)//gamer score cannot rip onto next row
                            name = name.Remove(15, name.Length - 15);//remove umpteen letters

                        // The new score replaces last place and the list is sorted by Score1,
                        // highest first; List.Sort is not stable, so tied scores may swap places.
                        if (Score1 > Highscore.Score[Highscore.Score.Length - 1].Score1)//overwrite last place because its fun and the list is special in that regard.
                        {
                            Highscore.Score[Highscore.Score.Length - 1].Name = name;
                            Highscore.Score[Highscore.Score.Length - 1].Score1 = Score1;
                            Highscore.Score[Highscore.Score.Length - 1].Score2 = Score2;
                            List<score> sorted = new List<score>();
                            for (int i = 0; i < Highscore.Score.Length; i++)
                                sorted.Add(Highscore.Score[i]);
                            sorted.Sort(
                                delegate(score s1, score s2)
                                {
                                    return s2.Score1.CompareTo(s1.Score1);
                                });
                            for (int i = 0; i < Highscore.Score.Length; i++)
                                Highscore.Score[i] = sorted[i];
                        }

                        Highscore.Keyboard_Result = null;//reset, ready to check for a new highscore list each time this screen is visited.
                    }
                }
            }

            // A SaveGameRequested of exactly 30 means the save was scheduled during this call.
            if (!Highscore.New || SaveGameRequested == 30)
            {
                if (SaveGameRequested == 30)
                    FadeTo(state.Highscores);
                else
                    FadeTo(state.Title);
            }
        }

        //these methods keep everything running organized
        private void FadeTo(state next_state)
        {
            // Starts a transition by raising Fade_Target, and FadeScreen does the rest; another
            // FadeTo before the switch only changes where it lands.
            TargetState = next_state;
            Fade_Target = Fade_Speed;
        }
        private void FadeScreen()//from one screen context object to another, fading black in and out, and resetting menus
        {
            // The fade stands still while a save counts down, which delays any transition started
            // alongside the save.
            if (SaveGameRequested == 0)
            {
                if (Fade < Fade_Target)
                {
                    Fade++;
                    if (Fade >= Fade_Target)
                    {
                        // At the darkest frame State switches, and only Title, Play, MIROVIA and
                        // Highscores get an init call, so Splash, Help and Awards keep their
                        // fields as they were. Fade_Target then drops to 0 so the same counter
                        // fades back in.
                        Fade = Fade_Target;
                        State = TargetState;
                        if (State == state.MIROVIA)
                            MIROVIA_Init();
                        if (State == state.Title)
                            Init_Title();
                        if (State == state.Play)
                            Init_Level();
                        if (State == state.Highscores)
                            Highscores_Init();
                        Fade_Target = 0;
                    }
                }
                else if (Fade >= Fade_Target)
                {
                    Fade--;
                    if (Fade <= Fade_Target)
                        Fade = Fade_Target;
                }
            }
        }
        /// <summary>
        /// Pauses the music cue if it is playing and sets Pause, which stops Play_Nav's game logic
        /// and switches Play_Draw to the pause screen.
        /// </summary>
        private void Pause_Game()
        {
            if (Music.IsPlaying)
                Music.Pause();
            Pause = true;
        }
        /// <summary>
        /// Resumes the music only if it was paused, clears both pause flags and stops the pause
        /// video so the next pause plays it from the start.
        /// </summary>
        private void UnPause_Game()
        {
            if (Music.IsPaused)
                Music.Resume();
            Pause = false;
            Guide_Paused = false;
            player.Stop();
        }
        /// <summary>
        /// Only queues a message box; Error_Show opens it on a later update. Title is also the key
        /// Error_Show uses to decide how to handle the answer, so WARNING and the storage titles
        /// must stay spelled exactly as they are.
        /// </summary>
        private void Error_Call(PlayerIndex player, String title, String text, List<String> buttons, Microsoft.Xna.Framework.GamerServices.MessageBoxIcon alert)
        {
            Error.Player = player;
            Error.Show = true;
            Error.Requested = true;
            Error.Title = title;
            Error.Text = text;
            Error.Buttons = buttons;
            Error.Alert = alert;
        }
        /// <summary>
        /// Opens the queued box once the Guide is free and, when the player answers, acts on the
        /// result and clears Show so game logic resumes. If BeginShowMessageBox throws, Requested
        /// stays true and the box is tried again next update; Result is only read after Requested
        /// is cleared, which happens only once a box has been begun.
        /// </summary>
        private void Error_Show()
        {
            if (Error.Show)
            {
                if (!Microsoft.Xna.Framework.GamerServices.Guide.IsVisible && Error.Requested)
                {
                    try
                    {
                        Error.Result = Microsoft.Xna.Framework.GamerServices.Guide.BeginShowMessageBox(Error.Player, Error.Title, Error.Text, Error.Buttons, 0, Error.Alert, null, null);
                        Error.Requested = false;
                    }
                    catch { }//if this box is auto-loaded on startup, either the dashboard is in use or the guide stuff is loaded already, depending on if a trial has been accepted.
                }
                if (!Error.Requested && Error.Result.IsCompleted)//using booleans instead of pure box calls prevents a lot of situations in which it would not display at all.  such as a crash when trying to pause after closing the guide after the guide was displayed
                {
                    int? selectedButton = null;
                    if (Error.Title == "WARNING")
                    {
                        selectedButton = Microsoft.Xna.Framework.GamerServices.Guide.EndShowMessageBox(Error.Result);
                        if (selectedButton != null)
                        {
                            // Button 1 is the second button, Return To Title Screen; it also stops
                            // the pause video.
                            if (selectedButton == 1)
                            {
                                player.Stop();
                                FadeTo(state.Title);
                            }
                        }
                    }
                    else if (Error.Title == "Select Storage Device" || Error.Title == "Memory Unit Removed")//clear any saved data sets so that no data is expected.
                    {
                        // Storage titles clear the load flags so the game stops waiting for data;
                        // a removed memory unit also sets No_Load, which hides the LOADING banner.
                        if (Error.Title == "Memory Unit Removed")
                            Error.No_Load = true;
                        DataLoaded = false;
                        StorageDeviceSelected = false;
                    }
                    else
                        Microsoft.Xna.Framework.GamerServices.Guide.EndShowMessageBox(Error.Result);
                    Error.Show = false;
                }
            }
        }
        /// <summary>
        /// Writes the score table to File_Name plus .sav, blocking until the container opens. Any
        /// old file is deleted first, Save_Set copies the scores into savegamedata, and
        /// XmlSerializer writes it out. Every exception is caught and dropped, so a failed save
        /// shows no message and play carries on.
        /// </summary>
        private void SaveData()
        {
            try
            {
                IAsyncResult result = Storage_Device.BeginOpenContainer(File_Name, null, null);
                result.AsyncWaitHandle.WaitOne();
                StorageContainer container = Storage_Device.EndOpenContainer(result);
                result.AsyncWaitHandle.Close();
                string filename = File_Name + ".sav";
                if (container.FileExists(filename))
                    container.DeleteFile(filename);
                Stream stream = container.CreateFile(filename);
                XmlSerializer serializer = new XmlSerializer(typeof(SaveGameData));
                Save_Set();
                serializer.Serialize(stream, savegamedata);
                stream.Close();
                container.Dispose();
            }
            catch { }
        }
        /// <summary>
        /// Check_Profile calls this on every update until DataLoaded. The first call opens the
        /// device selector; later calls wait for it, then open the container, blocking, and either
        /// read the file through XmlSerializer and Load_Set or, if it is missing, create an empty
        /// file, reset to defaults and schedule a save 30 updates ahead. Any exception shows Load
        /// Cancelled and returns to PRESS START.
        /// </summary>
        private void LoadData()
        {
            try
            {
                if (!StorageDeviceSelected)//first time selecting
                {
                    Selector_Result = StorageDevice.BeginShowSelector((PlayerIndex)Primary_Pad, null, null);
                    StorageDeviceSelected = true;
                }
                else if (Selector_Result.IsCompleted)//second time for loading and saving
                {
                    // The device is taken from the selector once and kept for later saves.
                    if (Storage_Device == null)
                        Storage_Device = StorageDevice.EndShowSelector(Selector_Result);
                    Container_Result = Storage_Device.BeginOpenContainer(File_Name, null, null);
                    Container_Result.AsyncWaitHandle.WaitOne();
                    Storage_Container = Storage_Device.EndOpenContainer(Container_Result);
                    Container_Result.AsyncWaitHandle.Close();
                    string filename = File_Name + ".sav";
                    Stream stream;
                    if (!Storage_Container.FileExists(filename))//file not found, load defaults
                    {
                        // The file created here is empty; its real contents come from the
                        // scheduled save.
                        stream = Storage_Container.CreateFile(filename);
                        Create_Set();
                        SaveGameRequested = 30;
                        stream.Close();
                        Storage_Container.Dispose();
                        DataLoaded = true;
                    }
                    else//file found, load
                    {
                        stream = Storage_Container.OpenFile(filename, FileMode.Open);
                        XmlSerializer serializer = new XmlSerializer(typeof(SaveGameData));
                        savegamedata = (SaveGameData)serializer.Deserialize(stream);
                        Load_Set();
                        stream.Close();
                        Storage_Container.Dispose();
                        DataLoaded = true;
                    }
                }
            }
            catch {
                Error_Call((PlayerIndex)Primary_Pad, "Load Cancelled", "A Storage Device is required to play this game.  If the Storage Device was not removed, your SAVE file may have become corrupted.  Return to the Dashboard and delete " + File_Name + " from your Storage Device", new List<String>() { "Ok" }, Microsoft.Xna.Framework.GamerServices.MessageBoxIcon.Warning);
                Press_Start = true;
                FadeTo(state.Title);
            }
        }
        private void Create_Set()//when no data is present.
        {
            // Every slot gets a dotted placeholder name and zero scores.
            for (int i = 0; i < Highscore.Score.Length; i++)
            {
                Highscore.Score[i].Name = "........";
                Highscore.Score[i].Score1 = 0;
                Highscore.Score[i].Score2 = 0;
            }
        }
        private void Load_Set()//when loading a data file TO MEMORY
        {
            // Copies field by field into the existing score objects, so the loaded array needs at
            // least as many entries as the table; if it has fewer, the exception lands in
            // LoadData's catch.
            for (int i = 0; i < Highscore.Score.Length; i++)
            {
                Highscore.Score[i].Name = savegamedata.Scores[i].Name;
                Highscore.Score[i].Score1 = savegamedata.Scores[i].Score1;
                Highscore.Score[i].Score2 = savegamedata.Scores[i].Score2;
            }
            Highscores_Init();//load highscores in memory easily
        }
        private void Save_Set()//when saving a data file TO DISK
        {
            // The savegamedata.Scores slots must already hold objects, which Init_Game or a loaded
            // file provides.
            for (int i = 0; i < Highscore.Score.Length; i++)
            {
                savegamedata.Scores[i].Name = Highscore.Score[i].Name;
                savegamedata.Scores[i].Score1 = Highscore.Score[i].Score1;
                savegamedata.Scores[i].Score2 = Highscore.Score[i].Score2;
            }
        }
        private void Check_Profile()//if no profile located on main menu, default to create profile
        {
            // Runs only with storage on and past PRESS START. A missing or guest profile on
            // Primary_Pad sends the title back to PRESS START, with a message for a guest or the
            // sign-in pane, limited to one profile, when nobody is signed in. Otherwise it keeps
            // calling LoadData until data loads, then returns to PRESS START if the device is
            // removed.
            if (Uses_Data && !Press_Start && State != state.Load)
            {
                if (
                    Microsoft.Xna.Framework.GamerServices.Gamer.SignedInGamers[(PlayerIndex)Primary_Pad] == null || 
                    Microsoft.Xna.Framework.GamerServices.Gamer.SignedInGamers[(PlayerIndex)Primary_Pad].IsGuest)
                {
                    Press_Start = true;
                    FadeTo(state.Title);
                    if(
                        Microsoft.Xna.Framework.GamerServices.Gamer.SignedInGamers[(PlayerIndex)Primary_Pad] != null && 
                        Microsoft.Xna.Framework.GamerServices.Gamer.SignedInGamers[(PlayerIndex)Primary_Pad].IsGuest)
                            Error_Call((PlayerIndex)Primary_Pad, "Guest Profile", "This game cannot be played using a GUEST profile.", new List<String>() { "Ok" }, Microsoft.Xna.Framework.GamerServices.MessageBoxIcon.Warning);
                    else
                        Microsoft.Xna.Framework.GamerServices.Guide.ShowSignIn(1, false);
                }
                else if(!DataLoaded)
                    LoadData();
                else if (!Storage_Device.IsConnected)
                {
                    Press_Start = true;
                    FadeTo(state.Title);
                }
            }
        }
        private void Check_Trial_Mode()//if a profile purchases the full game, reset the menu selection once
        {
            // Outside trial mode Menu_Move cannot reach the last item, yet Menu_Selection may
            // already be sitting on it, so the selection goes back to 0.
            if (!Microsoft.Xna.Framework.GamerServices.Guide.IsTrialMode && !I_Bought_The_Game)
            {
                Menu_Selection = 0;
                I_Bought_The_Game = true;
            }
        }

        /// <summary>
        /// One row of the Flow table. Each constructor replaces the default empty From_To with the
        /// given list; the one-string constructor is used for BATTLE rows, and rows built without
        /// text leave Option_A null, which Play_Nav turns into a Continue prompt.
        /// </summary>
        class flow
        {
            public String Option_A;
            public String Option_B;
            public bool Get_Cooties;
            public List<int> From_To = new List<int>();
            public flow(List<int> from_to)
            {
                From_To = from_to;
            }
            public flow(List<int> from_to, bool get_cooties)
            {
                From_To = from_to;
                Get_Cooties = get_cooties;
            }
            public flow(List<int> from_to, String option_a)
            {
                From_To = from_to;
                Option_A = option_a;
            }
            public flow(List<int> from_to, String option_a, String option_b)
            {
                From_To = from_to;
                Option_A = option_a;
                Option_B = option_b;
            }
        }

        /// <summary>
        /// The object that XmlSerializer writes and reads, kept public with a public field so the
        /// serializer can reach it. Its 10 slots cap the high score table at 10 rows, since
        /// Init_Game and Save_Set index it with the table's own positions.
        /// </summary>
        public class SaveGameData
        {
            public score[] Scores = new score[10];
        }

    }
}
