<%@ WebService Class="TelneTiaServer.UserGroupManager, TelneTiaServer" %>
