/*
 * Builds the left-hand navigation of the main page. On the first request only, Page_Load creates
 * six department TreePanels from hard-coded node trees and adds them to pnlLeft in a fixed order.
 * It then walks every TreePanel in pnlLeft and passes each node in its Root to GetLastNode.
 * GetLastNode recurses down to the leaf nodes and gives each one a client-side click handler. That
 * handler calls addTab with a newly generated id, the fixed URL /WebForm1.aspx and the node's text
 * as the title. Postbacks skip all of this.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using Ext.Net;

namespace LanroDex
{
    public partial class Index : System.Web.UI.Page
    {
        /// <summary>
        /// Depth-first walk that attaches handlers to leaves only. A node with children is just
        /// traversed, and every node without children gets a Click handler. For example, in the IT
        /// tree the node in Root leads to ADS1, which leads to four people: ADS1 gets no handler
        /// and each person gets one. The Disabled flag is not checked, so leaves under a disabled
        /// node are wired as well.
        /// </summary>
        private void GetLastNode(TreeNode tn)
        {
            // The leaf test is only "no child nodes", so a group node with an empty Nodes
            // collection would itself receive a click handler.
            if (tn.Nodes.Count > 0)
            {
                // The recursion depth equals the tree depth, which is at most three levels in the
                // trees built below.
                foreach (TreeNode item in tn.Nodes)
                {
                    GetLastNode(item);
                }
            }
            else
            {
                // Produces JavaScript such as addTab('<32 hex digits>','/WebForm1.aspx','张三');.
                // Format "N" gives the GUID as 32 hex digits without hyphens. The id is fixed when
                // the page is built, so clicking the same leaf again sends the same id, while
                // different leaves always get different ids. Every leaf opens the same URL, and
                // only the id and title differ.
                tn.Listeners.Click.Handler = string.Format("addTab('{0}','{1}','{2}');", Guid.NewGuid().ToString("N"), "/WebForm1.aspx", tn.Text);
            }
        }
        /// <summary>
        /// Builds the trees first and wires the click handlers afterwards, because the wiring loop
        /// only sees panels already in pnlLeft.Items.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // The trees are built and wired only on the initial GET, and a postback leaves pnlLeft
            // untouched.
            if (!IsPostBack)
            {
                //加载Left Tree
                #region IT部
                var tp1 = new TreePanel
                {
                    AutoScroll = true,
                    Title = "IT部",
                    RootVisible = false,
                    Icon = Icon.User,
                    Root =
                {
                    new TreeNode
                    {
                        // The node placed directly in Root has no Text and holds the two ADS
                        // groups, giving three levels: this node, the groups, then people.
                        // RootVisible is false for every panel here.
                        Expanded =true,
                        Icon = Icon.Group,
                        Nodes =
                        {
                            new TreeNode
                            {
                                // Group nodes such as ADS1 have children, so GetLastNode passes
                                // through them without adding a handler.
                                Text = "ADS1",
                                Expanded =true,
                                Icon = Icon.UserEdit,
                                Nodes =
                                {
                                    new TreeNode
                                    {
                                        // This leaf and the next share the text 张三. Each still
                                        // gets its own GUID in GetLastNode, so they open tabs with
                                        // different ids but identical titles.
                                        Text = "张三",
                                        Expanded =true,
                                        Icon=Icon.UserGray
                                    },                        
                                    new TreeNode
                                    {
                                        Text = "张三",
                                        Expanded =true,
                                        Icon=Icon.UserGray
                                    },
                                    new TreeNode
                                    {
                                        Text = "李四",
                                        Expanded =true,
                                        Icon=Icon.UserGray
                                    },
                                    new TreeNode
                                    {
                                        Text = "王五",
                                        Expanded =true,
                                        Icon=Icon.UserGray
                                    },                              
                                }
                            },
                            new TreeNode
                            {
                                Text = "ADS2",
                                Expanded =true,
                                Icon = Icon.UserEdit,
                                Nodes =
                                {
                                    new TreeNode
                                    {
                                        // The ADS2 leaves are wired the same way as those under
                                        // ADS1, because GetLastNode visits every branch of the
                                        // Root node.
                                        Text = "赵六",
                                        Expanded =true,
                                        Icon=Icon.UserGray
                                    },                        
                                    new TreeNode
                                    {
                                        Text = "钱七",
                                        Expanded =true,
                                        Icon=Icon.UserGray
                                    },
                                    new TreeNode
                                    {
                                        Text = "孙八",
                                        Expanded =true,
                                        Icon=Icon.UserGray
                                    },
                                    new TreeNode
                                    {
                                        Text = "周九",
                                        Expanded =true,
                                        Icon=Icon.UserGray
                                    },                              
                                }
                            }
                        }
                    },

                }
                };
                // The order of these Add calls sets the order of the panels in pnlLeft and the
                // order in which the loop below wires them.
                pnlLeft.Items.Add(tp1);
                #endregion
                #region 财务部
                // Unlike the IT tree, this tree has no ADS grouping: the people are direct
                // children of the node in Root, so the tree has two levels.
                var tp2 = new TreePanel
                {
                    AutoScroll = true,
                    Title = "财务部",
                    RootVisible = false,
                    Icon = Icon.User,
                    Root =
                    {
                        new TreeNode
                        {
                            // This node in Root is marked Disabled. GetLastNode does not look at
                            // that flag, so its three leaves still receive addTab handlers.
                            Expanded =true,
                            Disabled =true,
                            Icon = Icon.Group,
                         Nodes =
                            {
                                new TreeNode
                                {
                                    // The names reused across departments are separate TreeNode
                                    // objects, and each gets its own handler and GUID.
                                    Text = "张三",
                                    Expanded =true,
                                    Icon=Icon.UserGray
                                },                        
                                new TreeNode
                                {
                                    Text = "李四",
                                    Expanded =true,
                                    Icon=Icon.UserGray
                                },
                                new TreeNode
                                {
                                    Text = "王五",
                                    Expanded =true,
                                    Icon=Icon.UserGray
                                },                              
                            }
                        }
                    }
                };
                // Adding the panel before the wiring loop is what lets its leaves receive click
                // handlers.
                pnlLeft.Items.Add(tp2);
                #endregion

                #region 采购部
                // Same two-level shape as 财务部, with a named ADS1 node in Root holding the people
                // directly.
                var tp3 = new TreePanel
                {
                    AutoScroll = true,
                    Title = "采购部",
                    RootVisible = false,
                    Icon = Icon.User,
                    Root =
                    {
                        new TreeNode
                        {
                            // Here the node in Root carries the text ADS1, whereas the IT tree's
                            // node in Root has no Text.
                            Text = "ADS1",
                            Expanded =true,
                            Icon = Icon.Group,
                            Nodes =
                            {
                                new TreeNode
                                {
                                    // Leaves at the second level are wired the same way as the
                                    // third-level leaves in the IT tree.
                                    Text = "张三",
                                    Expanded =true,
                                    Icon=Icon.UserGray
                                },                        
                                new TreeNode
                                {
                                    Text = "李四",
                                    Expanded =true,
                                    Icon=Icon.UserGray
                                },
                                new TreeNode
                                {
                                    Text = "王五",
                                    Expanded =true,
                                    Icon=Icon.UserGray
                                },                              
                            }
                        }
                    }
                };
                // The panel is added before the wiring loop, so its leaves are covered.
                pnlLeft.Items.Add(tp3);
                #endregion

                #region 销售部
                // Identical structure to 采购部: one ADS1 node in Root with three people.
                var tp4 = new TreePanel
                {
                    AutoScroll = true,
                    Title = "销售部",
                    RootVisible = false,
                    Icon = Icon.User,
                    Root =
                    {
                        new TreeNode
                        {
                            // The ADS1 node has children, so it is only traversed and gets no
                            // click handler.
                            Text = "ADS1",
                            Expanded =true,
                            Icon = Icon.Group,
                            Nodes =
                            {
                                new TreeNode
                                {
                                    // This leaf's tab title is 张三, the same as leaves in other
                                    // departments; only the GUID tells the tabs apart.
                                    Text = "张三",
                            Expanded =true,
                                    Icon=Icon.UserGray
                                },                        
                                new TreeNode
                                {
                                    Text = "李四",
                                    Expanded =true,
                                    Icon=Icon.UserGray
                                },
                                new TreeNode
                                {
                                    Text = "王五",
                                    Expanded =true,
                                    Icon=Icon.UserGray
                                },                              
                            }
                        }
                    }
                };
                // The order of the Add calls fixes this panel's position among the department
                // panels.
                pnlLeft.Items.Add(tp4);
                #endregion

                #region 人事部
                // Same two-level shape as the preceding departments.
                var tp5 = new TreePanel
                {
                    AutoScroll = true,
                    Title = "人事部",
                    RootVisible = false,
                    Icon = Icon.User,
                    Root =
                    {
                        new TreeNode
                        {
                            // The node in Root is a branch here and is never wired itself.
                            Text = "ADS1",
                            Expanded =true,
                            Icon = Icon.Group,
                            Nodes =
                            {
                                new TreeNode
                                {
                                    // A leaf whose click calls addTab with its own text as the tab
                                    // title.
                                    Text = "张三",
                                    Expanded =true,
                                    Icon=Icon.UserGray
                                },                        
                                new TreeNode
                                {
                                    Text = "李四",
                                    Expanded =true,
                                    Icon=Icon.UserGray
                                },
                                new TreeNode
                                {
                                    Text = "王五",
                                    Expanded =true,
                                    Icon=Icon.UserGray
                                },                              
                            }
                        }
                    }
                };
                // The panel must be added before the loop below, or its leaves would stay without
                // handlers.
                pnlLeft.Items.Add(tp5);
                #endregion

                #region 行政部
                // The last department panel, again with one ADS1 node in Root holding three
                // people.
                var tp6 = new TreePanel
                {
                    AutoScroll = true,
                    Title = "行政部",
                    RootVisible = false,
                    Icon = Icon.User,
                    Root =
                    {
                        new TreeNode
                        {
                            // The branch node in Root, traversed by GetLastNode.
                            Text = "ADS1",
                            Expanded =true,
                            Icon = Icon.Group,
                            Nodes =
                            {
                                new TreeNode
                                {
                                    // A leaf wired like all the others.
                                    Text = "张三",
                                    Expanded =true,
                                    Icon=Icon.UserGray
                                },                        
                                new TreeNode
                                {
                                    Text = "李四",
                                    Expanded =true,
                                    Icon=Icon.UserGray
                                },
                                new TreeNode
                                {
                                    Text = "王五",
                                    Expanded =true,
                                    Icon=Icon.UserGray
                                },                              
                            }
                        }
                    }
                };
                // This is the last Add: a panel added after the wiring loop would receive no click
                // handlers.
                pnlLeft.Items.Add(tp6);
                #endregion
                // pnlLeft.Items may also hold components declared elsewhere, so only TreePanel
                // items are walked and anything else is skipped.
                foreach (Component c in pnlLeft.Items)//给点击加连接事件
                {
                    if (c is TreePanel)
                    {
                        TreePanel cc = c as TreePanel;
                        // Root is a node collection, and each node in it starts its own recursive
                        // walk.
                        foreach (TreeNode item in cc.Root)
                        {
                            GetLastNode(item);
                        }
                    }
                }
            }
        }
    }
}
