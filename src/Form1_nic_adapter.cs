/*
 * Lists the host's active IPv4 adapters in CB_SERVER_IP, records the chosen adapter and address in
 * shared form fields, and rebuilds the window title from them. listup_nic_adapter fills the combo
 * box and picks an entry, CB_SERVER_IP_SelectedIndexChanged maps the combo text back to an adapter
 * before calling init_mySocket, and set_form_title_text reads the stored address. The file also
 * copies the channel verification frequency between NUM_CH_VERI_FREQ and per-region Module1
 * fields, and scrolls two panels inside their outer panels.
 */
using System;
using System.Net;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using System.Drawing;

namespace LoRa
{
    public partial class Form1 : Form
    {
        IPHostEntry ipHostInfo;
        /// <summary>
        /// Selected address and adapter, null until a listing or a selection finds an IPv4 address;
        /// the two strings below hold the same data as text, and joined as "ip:description" they
        /// rebuild a combo item.
        /// </summary>
        UnicastIPAddressInformation gHostIpProp = null;
        NetworkInterface gHostAdapt = null;
        string gHostNIC_NAME = null;
        string gHostNIC_IP = null;

        System.Windows.Forms.Panel PN_CH_PARM_EXT;
        System.Windows.Forms.Panel PN_ADV_CH;
        System.Windows.Forms.NumericUpDown NUM_CH_VERI_FREQ;

        System.Windows.Forms.VScrollBar VSCR_ADV_CH_INFO ;
        System.Windows.Forms.Panel PN_ADV_PARM_EXT   ;
        System.Windows.Forms.Panel PN_ADV_PARM       ;
        System.Windows.Forms.VScrollBar VSCR_ADV_PARM;
        System.Windows.Forms.Label LB_RWC5020x ;
        System.Windows.Forms.CheckBox CK_SHOW_LOCAL_IP_ON_APP;
        System.Windows.Forms.Label LB_CFG_REGION;
        System.Windows.Forms.Label LB_SERVER_IP  ;
        System.Windows.Forms.Label LB_CFG_LORA_OP;
        System.Windows.Forms.ComboBox CB_SERVER_IP; 
        System.Windows.Forms.Label LB_VERSION;

        /// <summary>
        /// Finds the adapter and address named in the combo text by substring search rather than by
        /// index, so text typed by hand also works if it holds both the description and the
        /// address.
        /// </summary>
        private void CB_SERVER_IP_SelectedIndexChanged(object sender, EventArgs e)
        {
            int i;

            NetworkInterface[] all_adapters = null;
            NetworkInterface adapter = null;
            UnicastIPAddressInformationCollection ipinfo_list = null;

            all_adapters = NetworkInterface.GetAllNetworkInterfaces();

            for (i = 0; i < all_adapters.Length; i++)
            {
                adapter = all_adapters[i];
                // && binds tighter than ||, so Ethernet and Wi-Fi adapters must be Up while a
                // loopback adapter passes whatever its status.
                if (adapter.OperationalStatus == OperationalStatus.Up && adapter.NetworkInterfaceType == NetworkInterfaceType.Ethernet
                 || adapter.OperationalStatus == OperationalStatus.Up && adapter.NetworkInterfaceType == NetworkInterfaceType.Wireless80211
                 || adapter.NetworkInterfaceType == NetworkInterfaceType.Loopback)
                {
                    ipinfo_list = adapter.GetIPProperties().UnicastAddresses;
                    foreach (UnicastIPAddressInformation i_ipinfo in ipinfo_list)
                    {
                        if (CB_SERVER_IP.Text.Contains(adapter.Description)     // search the adapter info which has written on combo box by user case
                         && CB_SERVER_IP.Text.Contains(i_ipinfo.Address.ToString())
                         && i_ipinfo.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                        {
                            gHostAdapt = adapter;
                            gHostIpProp = i_ipinfo; // ip info

                            gHostNIC_NAME = gHostAdapt.Description;
                            gHostNIC_IP = gHostIpProp.Address.ToString();

                            // Runs only after all four host fields point at the matched adapter
                            // and address.
                            init_mySocket();
                        }
                    }
                }
            }
        }

        void listup_nic_adapter()
        {
            NetworkInterface[] all_adapters = null;

            IPInterfaceProperties ipprop = null;
            UnicastIPAddressInformationCollection ipinfo_list = null;

            string nic_pair_str = null;

            // Cleared first so that repeated calls do not add duplicate entries.
            CB_SERVER_IP.Items.Clear();

            all_adapters = NetworkInterface.GetAllNetworkInterfaces();
            // ipHostInfo is refreshed on each listing.
            ipHostInfo = Dns.GetHostEntry(Dns.GetHostName());
            foreach (NetworkInterface adapter in all_adapters)
            {
                ipprop = adapter.GetIPProperties();

                // Same filter as the selection handler, so every listed entry can be matched back
                // there.
                if (adapter.OperationalStatus == OperationalStatus.Up && adapter.NetworkInterfaceType == NetworkInterfaceType.Ethernet
                 || adapter.OperationalStatus == OperationalStatus.Up && adapter.NetworkInterfaceType == NetworkInterfaceType.Wireless80211
                 || adapter.NetworkInterfaceType == NetworkInterfaceType.Loopback)
                {
                    ipinfo_list = adapter.GetIPProperties().UnicastAddresses;

                    foreach (UnicastIPAddressInformation i_ipinfo in ipinfo_list)
                    {
                        if (i_ipinfo.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                        {
                            nic_pair_str = i_ipinfo.Address.ToString() + ":" + adapter.Description.ToString(); 
                            CB_SERVER_IP.Items.Add(nic_pair_str);

                            // Overwritten on every IPv4 match, so after the loops the fields hold
                            // the last IPv4 address in enumeration order.
                            gHostAdapt = adapter;
                            gHostIpProp = i_ipinfo; // ip info

                            gHostNIC_NAME = gHostAdapt.Description;
                            gHostNIC_IP = gHostIpProp.Address.ToString();
                        }
                    }
                }
            }

            // With no entries the selection and the host fields are left as they were, possibly
            // still null.
            if (CB_SERVER_IP.Items.Count > 0)
            { 
                // Picks the first entry as a fallback before trying to select the stored adapter.
                CB_SERVER_IP.SelectedIndex = 0;

                try
                {
                    // IndexOf returns the first equal entry, or -1, which clears the selection;
                    // any exception blanks the text instead.
                    CB_SERVER_IP.SelectedIndex = CB_SERVER_IP.Items.IndexOf(gHostNIC_IP + ":" + gHostNIC_NAME);
                }

                catch (Exception)
                {
                    CB_SERVER_IP.Text = "";
                }
            }
        }

        void set_form_title_text() 
        { 
            string addr_extra_string = null;
            string my_host_ip = null;

            addr_extra_string = "";
    
            // Any nonzero demo flag adds a marker to the title.
            if ( Module1.gDemoUnit  != 0 )
            {
              addr_extra_string += " - DEMO - ";
            }

            // If gHostIpProp is still null, reading Address throws, the empty catch swallows it,
            // and neither the label nor the title changes.
            try
            {
                my_host_ip = gHostIpProp.Address.ToString();
                LB_SERVER_IP.Text = "SERVER IP : " + my_host_ip;
                // The local IP appears in the title only when the checkbox is ticked and the
                // address text is not empty.
                if (CK_SHOW_LOCAL_IP_ON_APP.Checked && my_host_ip.Length > 0)
                {
                    addr_extra_string += ("     Local IP=" + my_host_ip);
                }

                this.Text = "FenveVia : LoRaWAN Autotest" + "( " + LB_VERSION.Text + "  " + LB_RWC5020x.Text + " )" + addr_extra_string;
            }

            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Checks are independent ifs, so region text containing several codes writes each matching
        /// field; the decimal to float cast can round the value.
        /// </summary>
        void save_variable_freq()
        {
            if (LB_CFG_REGION.Text.Contains("EU_868"))
            {
                Module1.gCH_VERI_FREQ_EU8  =   (float)NUM_CH_VERI_FREQ.Value;
            }
            if (LB_CFG_REGION.Text.Contains("EU_433"))
            {
                Module1.gCH_VERI_FREQ_EU4  =   (float)NUM_CH_VERI_FREQ.Value;
            }
            if (LB_CFG_REGION.Text.Contains("AS"))
            {
                Module1.gCH_VERI_FREQ_AS   =   (float)NUM_CH_VERI_FREQ.Value;
            }
            if (LB_CFG_REGION.Text.Contains("KR"))
            {
                // KR stores into the LoRaWAN or SKT field depending on the operator label; if
                // neither word appears, nothing is saved.
                if (LB_CFG_LORA_OP.Text.Contains("LoRaWAN"))
                {
                    Module1.gCH_VERI_FREQ_KR   =   (float)NUM_CH_VERI_FREQ.Value;
                }
                else if (LB_CFG_LORA_OP.Text.Contains("SKT"))
                {
                    Module1.gCH_VERI_FREQ_SKT  =   (float)NUM_CH_VERI_FREQ.Value;
                }
            }
            if (LB_CFG_REGION.Text.Contains("IN"))
            {
                Module1.gCH_VERI_FREQ_IN   =   (float)NUM_CH_VERI_FREQ.Value;
            }
            if (LB_CFG_REGION.Text.Contains("RU"))
            {
                Module1.gCH_VERI_FREQ_RU   =   (float)NUM_CH_VERI_FREQ.Value;
            }
            if (LB_CFG_REGION.Text.Contains("KZ"))
            {
                Module1.gCH_VERI_FREQ_KZ   =   (float)NUM_CH_VERI_FREQ.Value;
            }
            if (LB_CFG_REGION.Text.Contains("IL"))
            {
                Module1.gCH_VERI_FREQ_IL   =   (float)NUM_CH_VERI_FREQ.Value;
            }
        
        }

        /// <summary>
        /// Unlike saving, this is an else-if chain, so only the first matching region is loaded and
        /// the order of the tests decides which.
        /// </summary>
        void load_variable_freq_in_cfg_win()
        {
                // NumericUpDown.Value throws ArgumentOutOfRangeException if a stored frequency
                // lies outside the control's Minimum and Maximum, and nothing here catches it.
                if (LB_CFG_REGION.Text.Contains("EU_8"))
                {
                    decimal eu_8mhz =  (decimal)Module1.gCH_VERI_FREQ_EU8;
                    NUM_CH_VERI_FREQ.Value =  eu_8mhz;
                }
                else if (LB_CFG_REGION.Text.Contains("EU_4"))
                {
                    decimal eu_4mhz =  (decimal)Module1.gCH_VERI_FREQ_EU4;
                    NUM_CH_VERI_FREQ.Value =  eu_4mhz;
                }
                else if (LB_CFG_REGION.Text.Contains("KR"))
                {
                    // Tests "LoRa" where saving tests "LoRaWAN", so any operator text containing
                    // "LoRa" loads the KR field.
                    if (LB_CFG_LORA_OP.Text.Contains("LoRa"))
                    {
                        decimal kr_lr =  (decimal)Module1.gCH_VERI_FREQ_KR;
                        NUM_CH_VERI_FREQ.Value =  kr_lr;
                    }
                    else if (LB_CFG_LORA_OP.Text.Contains("SKT"))
                    {
                        decimal kr_skt =  (decimal)Module1.gCH_VERI_FREQ_SKT;
                        NUM_CH_VERI_FREQ.Value =  kr_skt;
                    }
                }
                else if (LB_CFG_REGION.Text.Contains("IN"))
                {
                    decimal ind  =  (decimal)Module1.gCH_VERI_FREQ_IN;
                    NUM_CH_VERI_FREQ.Value =  ind;
                }
                else if (LB_CFG_REGION.Text.Contains("AS"))
                {
                    // AS923 takes its value from a band-mode routine instead of gCH_VERI_FREQ_AS.
                    update_ch_vary_as923_ato_bandmode();
                }

                else if (LB_CFG_REGION.Text.Contains("RU"))
                {
                    decimal ru  =  (decimal)Module1.gCH_VERI_FREQ_RU;
                    NUM_CH_VERI_FREQ.Value =  ru;
                }
                else if (LB_CFG_REGION.Text.Contains("KZ"))
                {
                    decimal kz  =  (decimal)Module1.gCH_VERI_FREQ_KZ;
                    NUM_CH_VERI_FREQ.Value =  kz;
                }
                else if (LB_CFG_REGION.Text.Contains("IL"))
                {
                    decimal il = (decimal)Module1.gCH_VERI_FREQ_IL;
                    NUM_CH_VERI_FREQ.Value = il;
                }
        }
        /// <summary>
        /// Rebuilds the configuration window when the join mode changes: layout, then channel list,
        /// then stored power and mask, then status bar and certification checkboxes.
        /// </summary>
        private void CB_OTAA_ABP_SelectedIndexChanged(object sender, EventArgs e)
        {
             setup_cfg_win_params_and_pos();
             update_ch_list_ato_region_in_cfg_win();
             save_txpow_ch_mask_value_to_mem_n_update_ch_list();
             set_config_display_status_bar();
             refresh_cert_ck_ato_opt();
        }
        void VSCR_ADV_PARM_Scroll(object sender, ScrollEventArgs e)
        {
            Size panel_ext_size = PN_ADV_PARM_EXT.Size;
            Size panel_size = PN_ADV_PARM.Size;

            // Integer math, multiplying before dividing, with a 30 pixel margin: outer 400 high,
            // inner 600 high and scroll value 10 gives (400-600-30)*5*10/100 = -115, moving the
            // inner panel up.
            PN_ADV_PARM.Top = (panel_ext_size.Height - panel_size.Height-30) * 5 * (VSCR_ADV_PARM.Value) / 100;
        }

        void VSCR_ADV_CH_INFO_Scroll(object sender, ScrollEventArgs e)
        {
            Size panel_ext_size = PN_CH_PARM_EXT.Size;
            Size panel_size = PN_ADV_CH.Size;

            // Same offset formula as the parameter panel, applied to the channel panel inside
            // PN_CH_PARM_EXT.
            PN_ADV_CH.Top = (panel_ext_size.Height - panel_size.Height-30) * 5 * (VSCR_ADV_CH_INFO.Value) / 100;
        }
    }
}
