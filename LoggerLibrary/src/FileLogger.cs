/*
 * Appends local-time stamped error lines to a text file, silently dropping any write failure, and
 * turns exceptions into their message and runtime type first.
 */
using LabelPrint.Core.Library;

namespace Logger.Library
{
    public class FileLogger : ILogger
    {
        /// <summary>
        /// Empty means unset, so the Filename getter substitutes the default path.
        /// </summary>
        private string _filename = string.Empty;

        public FileLogger()
        {
        }

        public FileLogger( string filename )
        {
            _filename = filename;
        }

        public string Filename
        {
            get
            {
                if ( _filename.Length == 0 )
                {
                    // The default is stored back into the field, so later reads skip this lookup.
                    _filename = Path.Combine( FileIO.UserDataPath, "EventLogger.txt" );
                }
                return ( _filename );
            }
            set { _filename = value; }
        }

        public async Task LogError( string message )
        {
            try
            {
                // The timestamp uses local time; the form is "(yyyy-MM-dd HH:mm:ss): message" plus
                // a newline.
                await File.AppendAllTextAsync( Filename, $"({DateTime.Now.ToString( "yyyy-MM-dd HH:mm:ss" )}): {message}{Environment.NewLine}" );
            }
            catch ( Exception )
            {
                // ignored
            }
        }

        public async Task LogError( Exception err )
        {
            try
            {
                // Reuses the string overload, which catches its own failures; this catch covers a
                // null err, where err.Message throws.
                await LogError( $"Error: {err.Message} (type: {err.GetType()})" );
            }
            catch ( Exception )
            {
                // ignored
            }
        }
    }
}
