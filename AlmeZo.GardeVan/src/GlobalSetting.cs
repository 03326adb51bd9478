/*
 * Process-wide profiling switch that is false until set; setting it only stores the flag and has
 * no other effect here.
 */
namespace AlmeZo.GardeVan
{
    public class GlobalSetting
    {
        private static bool m_bProfiling = false;
        
        public static bool EnableProfiling
        {
            get
            {
                return m_bProfiling;
            }

            set
            {
                m_bProfiling = value;
            }
        }
    }
}
