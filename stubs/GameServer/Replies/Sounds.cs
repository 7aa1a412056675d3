// Stand-in for the resource server's song files: the GET of a song's sound file, which club play fetches before it
// loads the play scene (ClubPlay.LoadLevelGamePlay: the resource address and MusicInfo.soundPath, saved under
// GlobalData.downloadPath and fetched only while no file is there). It serves a blank for each file that the world's
// sounds list names; the engine stand-in plays no sound.
using System.Linq;

namespace GameServer.Replies
{
    static class Sounds
    {
        public static readonly Reply SoundFile = new Reply("sound*", null, Answer);

        static object Answer(Request request, World world)
        {
            return world.List("sounds").Any(s => s.ToString() == request.Path) ? new byte[1] : null;
        }
    }
}
